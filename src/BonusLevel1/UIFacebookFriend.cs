/*
 * Fills one friend entry by writing the given score into its text field as plain digits.
 */
#region Includes
using UnityEngine;
using UnityEngine.UI;
#endregion

namespace BonusLevel1
{
    public class UIFacebookFriend : MonoBehaviour
    {
        #region Fields
        public Text txtScore;
        public Image imgProfilePic;
        #endregion

        #region Public Methods
        public void Show(int score, Texture img)
        {
            txtScore.text = score.ToString();
        }
        #endregion
    }
}
