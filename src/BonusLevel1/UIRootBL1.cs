/*
 * Drives the bonus level's screen flow: the intro fade, menu music, the announcement, and
 * starting, pausing, ending and leaving a mission. Menu and window scripts call its public
 * methods. Game events from EventDispatcher and ad results from AdsManager reach it through
 * handlers subscribed in Start and removed in OnDestroy. The black backdrop (blackRef) is shown
 * under each modal window and hidden when the flow returns to play or to the menu. Two flags carry
 * state between calls: isIngame gates the Escape key, and canSowOneTimeAd lets each mission offer
 * the extra-misses ad once.
 */
using GetOffMyLawn;
using Zalmera;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIRootBL1 : MonoBehaviour
    {
        // References
        public TargetManager targetManagerRef;
        public UIScreenBlack blackRef;
        public UIScreenFader faderRef;
        public UIScreenLight screenLightRef;

        public UIWindowAnnounced winAnnouncedRef;
        public UIWindowTop winTopRef;
        public UIWindowEnd winEndRef;
        public UIWindowExtraMisses winExtraMissesRef;
        public UIWindowFacebook winFacebookRef;
        public UIWindowAds winAdsRef;
        public UIWindowMsg winMsgRef;
        public UIWindowTutorial winTutsRef;
        public UIWindowPause winPauseRef;
        public UIWindowPlayer winPlayerRef;
        public UIWindowCounter winCounterRef;

        public UIScreenMenu screenMenuRef;
        public Pool poolTxtRef;

        public UICoins coinsRef;
        public UILives livesRef;

        [SerializeField]
        public Button btnPause;

        /// <summary>
        /// Set to true at every mission start and cleared at the first match end, so the
        /// extra-misses offer appears at most once per mission.
        /// </summary>
        private bool canSowOneTimeAd;
        /// <summary>
        /// True from YStart until YMenu, and Escape can pause only in that span.
        /// </summary>
        private bool isIngame;

        /// <summary>
        /// Runs as a coroutine. The screen starts fully covered and is faded out after 0.5 s, then
        /// menu music starts, and after another 0.5 s the announcement may open over the backdrop.
        /// The event subscriptions come last, so handlers receive events only from about one second
        /// after the scene starts.
        /// </summary>
        private IEnumerator Start()
        {
            winAdsRef.Hide();

            faderRef.FillScreen();
            yield return new WaitForSeconds(0.5f);
            faderRef.FadeOut(0.3f);
            SoundManager.Instance.Play(SoundManager.SoundType.Background, "main_menu", 0.3f, true, true);
            yield return new WaitForSeconds(0.5f);

            if (SaveManager.Instance.ShowAnnouncement())
            {
                blackRef.Show();
                winAnnouncedRef.Show();
            }

            if (SaveManager.Instance.ShowRating())
            {
            }

            EventDispatcher.GetInstance().OnStartMission += HandleOnStartMission;
            EventDispatcher.GetInstance().OnMatchFinished += HandleOnMatchFinished;
            EventDispatcher.GetInstance().OnNewCoin += HandleOnNewCoin;
            EventDispatcher.GetInstance().OnCounterFinished += HandleOnCounterFinished;

            AdsManager.Instance.OnAdFinished += HandleOnAdFinished;
            AdsManager.Instance.OnShowZalmeraAds += HandleOnShowZalmeraAds;
        }

        /// <summary>
        /// Removes the same six handlers. Removing one that was never added, as when the object is
        /// destroyed before Start finishes, leaves the event unchanged.
        /// </summary>
        private void OnDestroy()
        {
            EventDispatcher.GetInstance().OnStartMission -= HandleOnStartMission;
            EventDispatcher.GetInstance().OnMatchFinished -= HandleOnMatchFinished;
            EventDispatcher.GetInstance().OnNewCoin -= HandleOnNewCoin;
            EventDispatcher.GetInstance().OnCounterFinished -= HandleOnCounterFinished;

            AdsManager.Instance.OnAdFinished -= HandleOnAdFinished;
            AdsManager.Instance.OnShowZalmeraAds -= HandleOnShowZalmeraAds;
        }

        private void LateUpdate()
        {
            // Escape can only open the pause window. Pause sets DataManager.Instance.Stop to true,
            // and this test then fails until the window's own button closes it.
            if (Input.GetKeyDown(KeyCode.Escape) && isIngame && !DataManager.Instance.Stop)
            {
                Pause();
            }
        }

        #region Event Handler

        private void HandleOnStartMission()
        {
            // Re-arms the one-time extra-misses offer for the new mission.
            canSowOneTimeAd = true;

            coinsRef.Show();
            livesRef.Show();

            winMsgRef.Hide();
        }

        private void HandleOnShowZalmeraAds()
        {
            winAdsRef.Show();
        }

        private void HandleOnAdFinished(AdsManager.AdFinishedState state)
        {
            // Only a finished ad leads on, to the resume countdown. Any other state does nothing
            // here, so the backdrop shown at match end stays up.
            switch (state)
            {
                case AdsManager.AdFinishedState.Finished:
                    winCounterRef.Show();
                    break;
            }
        }

        private void HandleOnCounterFinished()
        {
            // Ends the countdown shown after a finished ad by removing the backdrop so play can
            // resume.
            blackRef.Hide();
        }

        private void HandleOnMatchFinished()
        {
            blackRef.Show();

            // At the first match end of a mission, the extra-misses window replaces the end
            // window. A second match end goes straight to EndMission.
            if (canSowOneTimeAd)
            {
                canSowOneTimeAd = false;
                winExtraMissesRef.Show();
            }
            else
            {
                EndMission();
            }
        }

        private void HandleOnNewCoin(Vector3 targetPosition, int coinValue)
        {
            // Shows a floating "+value" label at the hit target; coinValue 5, for example, gives
            // "+5". Scale and active state are reset because the object comes from a pool, z is
            // forced to 0, and the text and Animator sit on the first child.
            GameObject txt = poolTxtRef.Pull();
            txt.transform.localScale = Vector3.one;
            txt.SetActive(true);
            txt.transform.GetChild(0).GetComponent<Text>().text = ("+" + coinValue);
            txt.transform.position = new Vector3(targetPosition.x, targetPosition.y, 0f);
            txt.transform.GetChild(0).GetComponent<Animator>().Play("play");
        }

        #endregion

        #region Public Methods

        public void StartMission()
        {
            // Menu music fades to zero over 0.5 s while YStart waits the same 0.5 s before
            // switching to the in-game track.
            SoundManager.Instance.Fade(SoundManager.SoundType.Background, "main_menu", 0f, 0.5f);
            StartCoroutine(YStart());
        }

        public void EndMission()
        {
            blackRef.Show();
            winEndRef.Show();
            winFacebookRef.Show();
        }

        /// <summary>
        /// Hiding the menu screen also starts that screen's delayed StartMission call, so a retry
        /// restarts the mission through UIScreenMenu.Hide.
        /// </summary>
        public void RetryMission()
        {
            blackRef.Hide();
            screenLightRef.Hide();
            screenMenuRef.Hide();
            winFacebookRef.Hide();
        }

        public void Menu()
        {
            StartCoroutine(YMenu());
        }

        public void Quit()
        {
            StartCoroutine(YQuit());
        }

        public void RateApp()
        {
            // Hides the backdrop and then opens a store page chosen by platform. Other platforms
            // open nothing.
            blackRef.Hide();

            if (Application.platform == RuntimePlatform.Android)
            {
                Application.OpenURL("https://play.google.com/store/apps/details?id=APP_PACKAGE_ID");
            }
            else if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                Application.OpenURL("http://www.game-site.example/");
            }
        }

        /// <summary>
        /// Called when the announcement is closed with OK. When SaveManager asks for the tutorial,
        /// the tutorial window takes over the backdrop; otherwise the backdrop is removed.
        /// </summary>
        public void HideAnnounced()
        {
            if (SaveManager.Instance.ShowTutorial())
            {
                winTutsRef.Show();
            }
            else
            {
                blackRef.Hide();
            }
        }

        /// <summary>
        /// Toggles based on the pause window's visibility. Opening sets Stop first, then freezes
        /// scaled time and stops all sound; closing reverses each step.
        /// </summary>
        public void Pause()
        {
            if (winPauseRef.IsVisible)
            {
                winPauseRef.Hide();
                blackRef.Hide();
                Time.timeScale = 1f;
                SoundManager.Instance.PlayAll();
                DataManager.Instance.Stop = false;
            }
            else
            {
                DataManager.Instance.Stop = true;
                winPauseRef.Show();
                blackRef.Show();
                Time.timeScale = 0f;
                SoundManager.Instance.StopAll();
            }
        }

        public void ShowTop()
        {
            blackRef.Show();
            winTopRef.Show();
            winPlayerRef.Show();
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sets isIngame before raising the start event. This class's own handler for that event
        /// then shows the coin and life counters and hides the message window.
        /// </summary>
        private IEnumerator YStart()
        {
            yield return new WaitForSeconds(0.5f);
            isIngame = true;
            SoundManager.Instance.Play(SoundManager.SoundType.Background, "ingame", 0.3f, true, true);
            EventDispatcher.GetInstance().TriggerStartMission();
            btnPause.animator.Play("show");
        }

        private IEnumerator YQuit()
        {
            faderRef.FadeIn(0.3f);
            yield return new WaitForSeconds(0.4f);
            Application.Quit();
        }

        /// <summary>
        /// Time.timeScale is reset to 1 before the first wait because WaitForSeconds uses scaled
        /// time and would never end while paused, which is the state when this comes from the pause
        /// window. The fader covers the 0.3 s swap to the menu and fades out 0.2 s after the menu
        /// starts its show tweens.
        /// </summary>
        private IEnumerator YMenu()
        {
            isIngame = false;
            Time.timeScale = 1f;
            winFacebookRef.Hide();
            screenLightRef.Hide();
            blackRef.Hide();

            coinsRef.Hide();
            livesRef.Hide();

            faderRef.FadeIn(0.3f);
            btnPause.animator.Play("hide");
            yield return new WaitForSeconds(0.3f);

            screenMenuRef.Show();
            yield return new WaitForSeconds(0.2f);

            faderRef.FadeOut(0.3f);
            SoundManager.Instance.Play(SoundManager.SoundType.Background, "main_menu", 0.3f, true, true);
        }

        #endregion
    }
}
