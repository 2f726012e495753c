/*
 * Challenge window shown with the end screen. Its button sends a friend invite, logging in first
 * when needed and inviting only after that login succeeds.
 */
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
        /// The invite goes out at once when a session exists. Otherwise it waits for
        /// HandleOnAuthenticatedInvite.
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
                // One handler at most, removed by the first login answer, so a login invites once.
                SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedInvite;
                SocialManager.Instance.OnAuthenticationSucceedCallback += HandleOnAuthenticatedInvite;
            }
        }

        void HandleOnAuthenticatedInvite(bool isAuthenticated)
        {
            // Removed before the result is checked, so a false result leaves no handler behind and
            // the next click starts over.
            SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedInvite;
            if (isAuthenticated)
            {
                SocialManager.Instance.Invite(TextManager.Instance.fb_INVITE_MESSAGE1);
            }
        }

        /// <summary>
        /// Drops a pending handler so no invite is attempted from a destroyed window.
        /// </summary>
        void OnDestroy()
        {
            SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedInvite;
        }

        #endregion
    }
}
