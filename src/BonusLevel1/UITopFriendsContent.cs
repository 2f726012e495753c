/*
 * Shows the friends ranking in one of three states: a login prompt when no session exists, an
 * invite prompt when DataStorage's TopFriends list is empty, or up to items.Length ranked rows.
 * The first two states reuse the same button and message with different texts. The title is set in
 * all three states.
 */
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UITopFriendsContent : MonoBehaviour
    {
        public UITopPlayerItem[] items;
        public UILoader loaderRef;

        public Text txtTitle;
        public Text msg;
        public Text txtBtn;
        public Button btn;

        #region Public Methods

        public void Show()
        {
            txtTitle.text = TextManager.Instance.label_FRIENDS;
            gameObject.SetActive(true);
            if (!SocialManager.Instance.IsAuthenticated)
            {
                btn.gameObject.SetActive(true);
                msg.gameObject.SetActive(true);
                txtBtn.text = TextManager.Instance.label_LOGIN.ToUpper();
                msg.text = TextManager.Instance.msg_LOGIN_FIRST.ToUpper();
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].gameObject.SetActive(false);
                }
            }
            else if (DataStorage.Instance.TopFriends.Count == 0)
            {
                // Reached only with a session, so this prompt means a logged-in player whose
                // TopFriends list is empty.
                btn.gameObject.SetActive(true);
                msg.gameObject.SetActive(true);
                txtBtn.text = TextManager.Instance.label_INVITE.ToUpper();
                msg.text = TextManager.Instance.msg_INVITE.ToUpper();
                for (int i = 0; i < items.Length; i++)
                {
                    items[i].gameObject.SetActive(false);
                }
            }
            else
            {
                btn.gameObject.SetActive(false);
                msg.gameObject.SetActive(false);

                // Rows beyond the friend count are hidden, and friends beyond the row count are
                // not shown. With 3 friends and 10 rows, rows 1 to 3 are filled and 7 are hidden.
                for (int i = 0; i < items.Length; i++)
                {
                    if (i < DataStorage.Instance.TopFriends.Count)
                    {
                        items[i].Set(i + 1,
                            DataStorage.Instance.TopFriends[i].picture,
                             DataStorage.Instance.TopFriends[i].name,
                            DataStorage.Instance.TopFriends[i].score);

                        items[i].gameObject.SetActive(true);
                    }
                    else
                    {
                        items[i].gameObject.SetActive(false);
                    }
                }
            }
        }

        /// <summary>
        /// Only starts a login. When a session already exists, the click does nothing here.
        /// </summary>
        public void ClickFacebook()
        {
            if (!SocialManager.Instance.IsAuthenticated)
            {

                SocialManager.Instance.Authenticate();
                return;
            }
        }

        #endregion
    }
}
