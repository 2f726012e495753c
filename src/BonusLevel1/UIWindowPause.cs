/*
 * Pause window opened by UIRootBL1.Pause. Yes leaves the mission for the menu and raises the abort
 * event. No calls Pause again, which closes the window and resumes time and sound.
 */
using BonusLevel1;
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIWindowPause : UIWindow
    {
        public Text txtPause;
        public Text txtMsg;

        #region Public Methods

        public new void Show()
        {
            base.Show();

            txtPause.text = TextManager.Instance.label_PAUSE.ToUpper();
            txtMsg.text = TextManager.Instance.msg_ARE_YOU_SURE;
        }

        public void ClickYes()
        {
            // Pause is not called on this path, so Menu's coroutine is what resets Time.timeScale
            // to 1.
            Hide();
            rootRef.GetComponent<UIRootBL1>().Menu();
            GetOffMyLawn.EventDispatcher.GetInstance().TriggerAbortMission();
        }

        public void ClickNo()
        {
            rootRef.GetComponent<UIRootBL1>().Pause();
        }

        #endregion
    }
}
