/*
 * End-of-mission window that compares the mission score with the saved best for the current level.
 * That comparison picks the title, music and voice, and the window shows coins, taps, accuracy and
 * score. A new best is stored and saved at once. Share posts a feed entry with the score, logging
 * in first when needed and sharing only after a successful login. Retry and Finish hand control
 * back to UIRootBL1.
 */
using BonusLevel1;
using Zalmera;
using UnityEngine;
using UnityEngine.UI;

namespace BonusLevel1
{
    public class UIWindowEnd : UIWindow
    {
        #region Public Fields

        public Text txtTitle;
        public Text txtCoins;
        public Text txtTaps;
        public Text txtAccuracy;
        public Text txtScore;
        public Text txtBtnShare;
        public Text txtBtnRetry;

        #endregion

        #region Public Methods

        public new void Show()
        {
            base.Show();

            int newScore = DataManager.Instance.Score;

            // Three bands against the saved best: at most half of it is low, above it is a new
            // best, and anything between is medium. With a saved 100, a score of 50 is low, 80 is
            // medium, and 120 is high and becomes the new saved value.
            if (DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel] / 2 >= newScore) // LOW SCORE
            {
                txtTitle.text = TextManager.Instance.label_YOUR_SCORE;
                // Each band fades the in-game music out over 0.5 s before starting its own track.
                SoundManager.Instance.Fade(SoundManager.SoundType.Background, "ingame", 0f, 0.5f);
                SoundManager.Instance.Play(SoundManager.SoundType.Background, "low_score", 0.2f);
            }
            else if (DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel] < newScore)  // HIGH SCORE
            {
                SoundManager.Instance.Fade(SoundManager.SoundType.Background, "ingame", 0f, 0.5f);
                SoundManager.Instance.Play(SoundManager.SoundType.Background, "high_score", 0.1f);
                SoundManager.Instance.Play(SoundManager.SoundType.Voice, "great_job" + UnityEngine.Random.Range(1, 2));
                rootRef.GetComponent<UIRootBL1>().screenLightRef.Show();
                txtTitle.text = TextManager.Instance.label_HIGHSCORE;
                // The best score is stored only here and then written by SaveManager, so low and
                // medium results never change it.
                DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel] = DataManager.Instance.Score;
                SaveManager.Instance.Save();
            }
            else // MEDIUM SCORE
            {
                txtTitle.text = TextManager.Instance.label_YOUR_SCORE;
                SoundManager.Instance.Fade(SoundManager.SoundType.Background, "ingame", 0f, 0.5f);
                SoundManager.Instance.Play(SoundManager.SoundType.Background, "medium_score", 0.1f);
                SoundManager.Instance.Play(SoundManager.SoundType.Voice, "nice_work" + UnityEngine.Random.Range(1, 2));
            }

            txtCoins.text = TextManager.Instance.label_COLLECTED_COINS + " " + DataManager.Instance.Coins;
            // Shows hits over total taps after the label, for example "7/10".
            txtTaps.text = TextManager.Instance.label_TRAGET_TAPPED + " " + DataManager.Instance.TargetTaps + "/" + DataManager.Instance.TotalTaps;
            txtAccuracy.text = TextManager.Instance.label_ACCURACY + " " + DataManager.Instance.Accuracy + "%";
            txtScore.text = TextManager.Instance.label_SCORE + " " + DataManager.Instance.Score;
            txtBtnRetry.text = TextManager.Instance.label_RETRY;
            txtBtnShare.text = TextManager.Instance.label_SHARE;
        }

        public void ClickShare()
        {
            if (SocialManager.Instance.IsAuthenticated)
            {
                // The "|X|" placeholder in the description is replaced by the current score.
                SocialManager.Instance.Share(TextManager.Instance.fb_FEED_LINK_NAME1,
                                             TextManager.Instance.fb_FEED_LINK_CAPTION1,
                                             TextManager.Instance.fb_FEED_LINK_DESCRIPTION1.Replace("|X|",
                                                                                      DataManager.Instance.Score.ToString()));
            }
            else
            {
                SocialManager.Instance.Authenticate();
                // One handler at most, removed by the first login answer, so a login shares once.
                SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedShare;
                SocialManager.Instance.OnAuthenticationSucceedCallback += HandleOnAuthenticatedShare;
            }
        }

        /// <summary>
        /// Unsubscribes before anything else, so a failed login also removes the handler and the
        /// next click subscribes it again.
        /// </summary>
        void HandleOnAuthenticatedShare(bool isAuthenticated)
        {
            SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedShare;
            if (isAuthenticated)
            { 
                SocialManager.Instance.Share(TextManager.Instance.fb_FEED_LINK_NAME1,
                                             TextManager.Instance.fb_FEED_LINK_CAPTION1,
                                             TextManager.Instance.fb_FEED_LINK_DESCRIPTION1.Replace("|X|",
                                                                                      DataManager.Instance.Score.ToString()));
            }
        }

        /// <summary>
        /// Drops a pending share handler so SocialManager does not call into a destroyed window.
        /// </summary>
        void OnDestroy()
        {
            SocialManager.Instance.OnAuthenticationSucceedCallback -= HandleOnAuthenticatedShare;
        }

        /// <summary>
        /// RetryMission restarts the mission through the menu screen's Hide.
        /// </summary>
        public void ClickRetry()
        {
            rootRef.GetComponent<UIRootBL1>().RetryMission();
            Hide();
        }

        public void ClickFinish()
        {
            rootRef.GetComponent<UIRootBL1>().Menu();
            Hide();
        }


        #endregion
    }
}
