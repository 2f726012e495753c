using BonusLevel1;
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIWindowFacebook : UIWindow
    {
        public Text txtMsg;
        public Text txtBtn;

        #region Public Methods

        public new void Show()
        {
            txtMsg.text = TextManager.Instance.msg_CHALLENGE_FRIENDS;
            txtBtn.text = TextManager.Instance.label_CHALLENGE;
            base.Show();
        }

        /// <summary>
        /// When not logged in, the invite is sent from the login callback after login succeeds.
        /// </summary>
        public void ClickChallenge()
        {

            if (SocialManager.Instance.IsAuthenticated)
            {
                SocialManager.Instance.Invite(TextManager.Instance.fb_INVITE_MESSAGE1);
            }
            else
            {
                SocialManager.Instance.Authenticate();
                // The handler stays subscribed, so repeated taps while logged out stack invites on
                // later logins.
                SocialManager.Instance.OnAuthenticationSucceedCallback += (bool isAuthenticated) =>
                {
                    if (isAuthenticated)
                    {
                        SocialManager.Instance.Invite(TextManager.Instance.fb_INVITE_MESSAGE1);
                    }
                };
            }
        }

        #endregion
    }
}
