using UnityEngine;

/// <summary>
/// Base of animated UI panels: the Animator bool "isVisible" plays the in and out animations, and
/// the panel deactivates when its out animation ends (CompleteOut).
/// </summary>
public class UIAnim : MonoBehaviour
{
    public bool IsVisible
    {
        get { return GetComponent<Animator>().GetBool("isVisible"); }
    }

    public void Show()
    {
        gameObject.SetActive(true);
        GetComponent<Animator>().SetBool("isVisible", true);
    }

    public void Hide()
    {
        GetComponent<Animator>().SetBool("isVisible", false);
    }

    /// <summary>
    /// Called at the end of the out animation; skipped when Show came again meanwhile.
    /// </summary>
    void CompleteOut()
    {
        if (!GetComponent<Animator>().GetBool("isVisible"))
        {
            gameObject.SetActive(false);
        }
    }
}
