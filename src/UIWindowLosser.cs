/*
 * Loser window. Show needs a text with at least three '|' parts: the first two form a two-line
 * title and the third is the subtitle. Each button resumes the match, asks UIRootIngame to fade
 * and load a scene, then hides the window.
 */
using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;
using System;

public class UIWindowLosser : UIWindow
{
    public Text txtTitle;
    public Text txtSubtitle;


    #region PUBLIC
    public void Show(string text)
    {
        Show();
        string[] splitText = text.Split(new char[] { '|' });
        txtTitle.text = splitText[0] + Environment.NewLine + splitText[1];
        txtSubtitle.text = splitText[2];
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
