/*
 * Coin counter widget: Show subscribes to the dispatcher's new-coin event, writes the current
 * total and runs the base show. Each coin event punches the icon's scale and rewrites the total.
 * Hide runs the base hide, then unsubscribes.
 */
#region Includes
using UnityEngine;
using UnityEngine.UI;
using GetOffMyLawn;
#endregion

namespace BonusLevel1
{
    public class UICoins : UIAnim
    {
        #region Fields
        public Image img;
        public Text txt;
        #endregion

        #region Public Methods
        public void Show()
        {
            EventDispatcher.GetInstance().OnNewCoin += HandleOnNewCoin;
            UpdateValues();
            base.Show();
        }

        public void Hide()
        {
            base.Hide();
            OnDestroy();
        }
        #endregion

        #region Private Methods
        void HandleOnNewCoin(Vector3 targetPosition, int coinValue)
        {
            iTween.PunchScale(img.gameObject, iTween.Hash("amount", Vector3.one * 0.5f));
            UpdateValues();
        }

        void UpdateValues()
        {
            // With 12 stored coins the text reads "x12".
            txt.text = "x" + DataManager.Instance.Coins;
        }

        void OnDestroy()
        {
            EventDispatcher.GetInstance().OnNewCoin -= HandleOnNewCoin;
        }
        #endregion
    }
}
