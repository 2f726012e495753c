/*
 * Shows the player's leaderboard position for the current level. Show clears the texts, shows a
 * loader and asks BackendManager for the position of the saved score. The position callback hides
 * the loader and fills the texts. A backend error callback only swaps the loader text for a
 * connection message and leaves the loader visible.
 */
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIWindowPlayer : UIWindow
    {
        public UILoader loaderRef;
        public Text txtPos;
        public Text txtScore;
        public Text txtMsg;
        public Text valName;
        public Text valPos;

        void Start()
        {
            BackendManager.Instance.OnBackendCallback += HandleOnBackendCallback;
            BackendManager.Instance.OnRequestPositionCallback += HandleOnRequestPositionCallback;
        }

        void OnDestroy()
        {
            BackendManager.Instance.OnBackendCallback -= HandleOnBackendCallback;
            BackendManager.Instance.OnRequestPositionCallback -= HandleOnRequestPositionCallback;
        }

        #region Event Handler

        private void HandleOnRequestPositionCallback(int position, int score)
        {
            loaderRef.Hide();
            txtPos.text = TextManager.Instance.label_YOUR_POSITION + " " + position;
            txtScore.text = TextManager.Instance.label_YOUR_SCORE + " " + score;

            // Without a session, only a login hint is shown. The name and position values are
            // filled only for an authenticated player.
            if (!SocialManager.Instance.IsAuthenticated)
            {
                txtMsg.text = TextManager.Instance.msg_LOGIN_TO_BE_IN_TOP;
            }
            else
            {
                valName.text = DataStorage.Instance.SavedIdentity.Name;
                valPos.text = position.ToString();
            }
        }

        private void HandleOnBackendCallback(string msg)
        {
            loaderRef.txt.text = TextManager.Instance.msg_CHECK_CONNECTION;
        }

        #endregion

        public new void Show()
        {
            BackendManager.Instance.RequestPosition(DataStorage.Instance.CurrentLevel, DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel]);
            // Cleared on every Show so texts from an earlier answer do not appear while the new
            // request is pending.
            txtPos.text = valPos.text = valName.text = txtMsg.text = txtScore.text = string.Empty;
            loaderRef.Show();
            base.Show();
        }
    }
}
