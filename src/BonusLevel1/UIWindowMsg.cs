namespace BonusLevel1
{
    /// <summary>
    /// Message window of the shooting gallery; it is a plain UIWindow, hidden when a mission starts.
    /// </summary>
    public class UIWindowMsg : UIWindow
    {
    }
}
