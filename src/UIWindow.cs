/*
 * Base for in-game windows: Show and Hide forward to UIAnim, and ClickClose resumes the match
 * before hiding the window.
 */
using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;

public class UIWindow : UIAnim
{
    public GameObject rootRef;

    #region PUBLIC
    public void Show()
    {
        base.Show();
    }
    public void Hide()
    {
        base.Hide();
    }

    public void ClickClose()
    {
        DataStorage.Instance.Resume(true);
        Hide();
    }

    #endregion
}
