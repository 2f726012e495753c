using Zalmera;

namespace BonusLevel1
{
    /// <summary>
    /// The game's own ad; closing it counts as the ad watched to the end.
    /// </summary>
    public class UIWindowAds : UIWindow
    {
        /// <summary>
        /// Hides without resuming the level's time scale; the round goes on through the ad's
        /// listeners.
        /// </summary>
        public new void ClickClose()
        {
            if (!IsVisible) return;
            Hide();
            AdsManager.Instance.AdClosed(AdsManager.AdFinishedState.Finished);
        }
    }
}
