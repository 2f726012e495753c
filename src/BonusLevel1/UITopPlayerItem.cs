/*
 * Renders one ranking row: rank number, picture, shortened name and score.
 */
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UITopPlayerItem : MonoBehaviour
    {
        public Text txtNum;
        public Image imgPicture;
        public Text txtName;
        public Text txtScore;

        #region Public Methods

        public void Set(int no, Texture2D picture, string name, int score)
        {
            txtNum.text = no.ToString() + ".";

            // With no picture, the previous sprite stays. The sprite is cut from the texture's
            // 50x50 lower-left corner with a centred pivot.
            if (picture != null)
            {
                Rect rect = new Rect(0f, 0f, 50f, 50f);
                Vector2 pivot = new Vector2(0.5f, 0.5f);
                imgPicture.overrideSprite = Sprite.Create(picture, rect, pivot);
            }


            // Names of 16 or more characters become their first 13 characters plus "...", so a
            // 16-character name stays 16 characters long. Names of 15 or fewer characters are
            // shown whole.
            if (name.Length < 16)
            {
                txtName.text = name;
            }
            else
            {
                string newName = string.Empty;
                for (int i = 0; i < 13; i++)
                {
                    newName += name[i];
                }
                newName += "...";
                txtName.text = newName;
            }

            txtScore.text = score.ToString();
        }

        #endregion
    }
}
