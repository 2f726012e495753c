/// <summary>
/// The map's lives window; it opens and closes exactly as UIWindowInApp does.
/// </summary>
public class UIWindowLives : UIWindowInApp {
}
