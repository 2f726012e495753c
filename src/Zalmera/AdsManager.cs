using UnityEngine;

namespace Zalmera
{
    /// <summary>
    /// Singleton for ads: only the game's own ad window is shown, and no ad network is called.
    /// </summary>
    public class AdsManager : MonoBehaviour
    {
        public enum AdFinishedState
        {
            Finished,
            Skipped,
            Failed
        }

        public delegate void ShowZalmeraAds();
        public event ShowZalmeraAds OnShowZalmeraAds;

        public delegate void AdFinished(AdFinishedState state);
        public event AdFinished OnAdFinished;

        public static AdsManager Instance;

        void Awake()
        {
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }

        /// <summary>
        /// Asks the listening UI to open the game's own ad window.
        /// </summary>
        public void ShowAds()
        {
            if (OnShowZalmeraAds != null)
                OnShowZalmeraAds();
        }

        /// <summary>
        /// Called by the ad window when it closes.
        /// </summary>
        public void AdClosed(AdFinishedState state)
        {
            if (OnAdFinished != null)
                OnAdFinished(state);
        }
    }
}
