/*
 * Offers extra misses in return for an ad at the first match end. Yes starts the ad, and a
 * finished result leads UIRootBL1 to the resume countdown. No ends the mission.
 */
using BonusLevel1;
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIWindowExtraMisses : UIWindow
    {
        public Text txtTitle;
        public Text txtMsg;

        #region Public Methods

        public new void Show()
        {
            txtTitle.text = TextManager.Instance.label_EXTRA_MISSES.ToUpper();
            // The "|X|" placeholder becomes 5.
            txtMsg.text = TextManager.Instance.msg_EXTRA_MISSES.Replace("|X|", 5.ToString());
            base.Show();
        }

        public void ClickYes()
        {
            AdsManager.Instance.ShowAds();
            Hide();
        }

        public void ClickNo()
        {
            Hide();
            rootRef.GetComponent<UIRootBL1>().EndMission();
        }

        #endregion
    }
}
