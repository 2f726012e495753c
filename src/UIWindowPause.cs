/*
 * Pause window. The subtitle is split before Show and needs at least two '|' parts, which appear
 * on two lines under the title. Each button resumes the match, asks UIRootIngame to fade and load
 * a scene, then hides the window.
 */
using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;
using System;

public class UIWindowPause : UIWindow
{
    public Text txtTitle;
    public Text txtSubtitle;


    #region PUBLIC
    public void Show(string title, string subtitle)
    {
        string[] splitText = subtitle.Split(new char[] { '|' });
        Show();
        txtTitle.text = title;
        txtSubtitle.text = splitText[0] + Environment.NewLine + splitText[1];
    }
    public void ClickGoToMain()
    {
        DataStorage.Instance.Resume(true);
        rootRef.GetComponent<UIRootIngame>().GoToMain();
        Hide();
    }
    public void ClickGoToMap()
    {
        DataStorage.Instance.Resume(true);
        rootRef.GetComponent<UIRootIngame>().GoToMap();
        Hide();
    }
    public void ClickRetry()
    {
        DataStorage.Instance.Resume(true);
        rootRef.GetComponent<UIRootIngame>().GoToIngame();
        Hide();
    }
    #endregion
}
