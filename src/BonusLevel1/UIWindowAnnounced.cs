/*
 * Announcement window that fills its title and message from TextManager when shown. OK closes it
 * into the root's tutorial check, while close simply removes the backdrop. The remaining buttons
 * open external pages.
 */
using Zalmera;
using UnityEngine.UI;

namespace BonusLevel1
{

    public class UIWindowAnnounced : UIWindow
    {
        public Text txtTitle;
        public Text txtMsg;

        #region Public Methods

        public new void Show()
        {
            txtTitle.text = TextManager.Instance.label_ANNOUNCEMENT_1.ToUpper();
            txtMsg.text = TextManager.Instance.msg_ANNOUNCEMENT_1;
            base.Show();
        }

        public void ClickOk()
        {
            // HideAnnounced decides whether the backdrop stays for the tutorial, so this window
            // only hides itself.
            rootRef.GetComponent<UIRootBL1>().HideAnnounced();
            Hide();
        }

        public void ClickClose()
        {
            rootRef.GetComponent<UIRootBL1>().blackRef.Hide();
            Hide();
        }

        public void ClickVisitSite()
        {
            UnityEngine.Application.OpenURL("http://www.game-site.example/");
        }

        public void ClickVisitFacebook()
        {
            UnityEngine.Application.OpenURL("https://www.facebook.com/pages/ExampleGamePage/0000000000000000");
        }

        public void ClickVisitKickstarter()
        {
            UnityEngine.Application.OpenURL("https://www.kickstarter.com/projects/example-creator/example-project");
        }

        #endregion
    }
}
