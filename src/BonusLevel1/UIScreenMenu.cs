/*
 * Runs the main menu. It shows and hides the title and five buttons with iTween animations, and
 * after hiding it starts a mission through the root UI. Play, Quit, Top and Info forward to
 * UIRootBL1. The Facebook button toggles login and logout, and its sprite follows the
 * SocialManager authentication callbacks. Show and Hide enable or disable the buttons, so they
 * cannot be pressed while the menu is hidden.
 */
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIScreenMenu : MonoBehaviour
    {
        // Refernce
        public UIRootBL1 rootRef;

        public Image imgTitle;
        public Button btnPlay;
        public Button btnFacebook;
        public Button btnTop;
        public Button btnQuit;
        public Button btnInfo;

        public Sprite btnEnable;
        public Sprite btnDisable;

        /// <summary>
        /// The title's world y when the scene starts. Show moves the title back here after Hide has
        /// moved it to y 17.
        /// </summary>
        private float startTitlePosY;

        /// <summary>
        /// The title position must be read here, before any Hide moves it.
        /// </summary>
        private void Start()
        {
            startTitlePosY = imgTitle.transform.position.y;

            SocialManager.Instance.OnAuthenticationSucceedCallback += HandleOnAuthenticatedCallback;
            SocialManager.Instance.OnLogoutCallback += HandleOnLogoutCallback;
        }

        private void OnDestroy()
        {
            SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedCallback;
            SocialManager.Instance.OnLogoutCallback -= HandleOnLogoutCallback;
        }


        #region Event Handlers

        /// <summary>
        /// A failed authentication leaves the sprite unchanged.
        /// </summary>
        private void HandleOnAuthenticatedCallback(bool isAuthenticated)
        {
            if (isAuthenticated)
            {
                btnFacebook.GetComponent<Image>().sprite = btnDisable;
            }
        }

        /// <summary>
        /// Restores the login look only if SocialManager reports no session after the logout.
        /// </summary>
        private void HandleOnLogoutCallback()
        {
            if (!SocialManager.Instance.IsAuthenticated)
            {
                btnFacebook.GetComponent<Image>().sprite = btnEnable;
            }
        }

        #endregion

        #region Public Methods

        public void Show()
        {
            imgTitle.gameObject.SetActive(true);
            btnPlay.gameObject.SetActive(true);
            btnFacebook.gameObject.SetActive(true);
            btnTop.gameObject.SetActive(true);
            btnQuit.gameObject.SetActive(true);
            btnInfo.gameObject.SetActive(true);

            // Every tween takes 0.45 s. The objects are activated first because YHide left them
            // inactive.
            iTween.MoveTo(imgTitle.gameObject, iTween.Hash("y", startTitlePosY, "islocal", false, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnPlay.gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnFacebook.gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnTop.gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnQuit.gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnInfo.gameObject, iTween.Hash("scale", Vector3.one, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));

            SetBtnsState(true);
        }

        public void Hide()
        {
            // Buttons shrink to 5% rather than to zero. The 0.5 s coroutines below begin their
            // work just after these 0.45 s tweens end.
            iTween.MoveTo(imgTitle.gameObject, iTween.Hash("y", 17, "islocal", false, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnPlay.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnFacebook.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnTop.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnQuit.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));
            iTween.ScaleTo(btnInfo.gameObject, iTween.Hash("scale", Vector3.one * 0.05f, "easetype", iTween.EaseType.easeInBack, "time", 0.45f));

            // Both coroutines are started by name and both wait 0.5 s: YHide deactivates the
            // objects and YStartMision calls StartMission. Every Hide, including the one from
            // RetryMission, therefore starts a mission.
            StartCoroutine("YHide");
            StartCoroutine("YStartMision");

            SetBtnsState(false);
        }

        public void ClickPlay()
        {
            Hide();
        }

        /// <summary>
        /// Logs in when no session exists and logs out otherwise. The button sprite then updates
        /// through the callbacks.
        /// </summary>
        public void ClickFacebook()
        {
            if (!SocialManager.Instance.IsAuthenticated)
                SocialManager.Instance.Authenticate();
            else
                SocialManager.Instance.Logout();
        }

        public void ClickQuit()
        {
            rootRef.Quit();
        }

        public void ClickTop()
        {
            rootRef.ShowTop();
        }

        public void ClickInfo()
        {
            rootRef.blackRef.Show();
            rootRef.winAnnouncedRef.Show();
        }

        /// <summary>
        /// Sets Button.enabled, which blocks clicks but leaves the objects visible.
        /// </summary>
        public void SetBtnsState(bool state)
        {
            btnPlay.enabled = state;
            btnFacebook.enabled = state;
            btnTop.enabled = state;
            btnQuit.enabled = state;
            btnInfo.enabled = state;
        }

        #endregion

        #region Private Methods

        private System.Collections.IEnumerator YHide()
        {
            yield return new WaitForSeconds(0.5f);
            imgTitle.gameObject.SetActive(false);
            btnPlay.gameObject.SetActive(false);
            btnFacebook.gameObject.SetActive(false);
            btnTop.gameObject.SetActive(false);
            btnQuit.gameObject.SetActive(false);
            btnInfo.gameObject.SetActive(false);
        }

        private System.Collections.IEnumerator YStartMision()
        {
            yield return new WaitForSeconds(0.5f);
            rootRef.StartMission();
        }

        #endregion
    }
}
