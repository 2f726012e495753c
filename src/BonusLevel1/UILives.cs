/*
 * Lives widget: Show subscribes to the miss and new-life events, writes the count and runs the
 * base show; a miss also punches the icon's scale. Hide runs the base hide, then unsubscribes both
 * handlers.
 */
#region Includes
using UnityEngine;
using UnityEngine.UI;
using GetOffMyLawn;
#endregion


namespace BonusLevel1
{
    public class UILives : UIAnim
    {
        #region Fields
        public Image img;
        public Text txt;
        #endregion

        #region Public Methods
        public void Show() 
        {
            EventDispatcher.GetInstance().OnMissed += HandleOnMissed;
            EventDispatcher.GetInstance().OnNewLife += HandleOnNewLife;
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
        void HandleOnNewLife() 
        {
            UpdateValues();
        }

        void HandleOnMissed(Vector3 targetPosition) 
        {
            iTween.PunchScale(img.gameObject, iTween.Hash("amount", Vector3.one * 0.5f));
            UpdateValues();
        }
        
        void UpdateValues() 
        {
            // Lost lives over total lives, so 2 lost of 5 reads "2/5".
            txt.text = DataManager.Instance.LostLives + "/" + DataManager.Instance.Lives;
        }

        /// <summary>
        /// Unity also calls this when the object is destroyed; removing handlers that are already
        /// gone does nothing.
        /// </summary>
        void OnDestroy()
        {
            EventDispatcher.GetInstance().OnMissed -= HandleOnMissed;
            EventDispatcher.GetInstance().OnNewLife -= HandleOnNewLife;
        }
        #endregion
    }
}
