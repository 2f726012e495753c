/*
 * Winner window. Show needs three '|' parts: two form a two-line title, and the third is followed
 * by the collected coin count. The menu and map buttons resume the match, ask UIRootIngame to load
 * that scene, then hide the window, and ClickForward does the same as the map button.
 */
using UnityEngine;
using GetOffMyLawn;
using UnityEngine.UI;
using System;

public class UIWindowWinner : UIWindow
{
    public Text txtTitle;
    public Text txtSubtitle;

    #region PUBLIC

    public void Show(string text, int collectedCoins)
    {
        Show();
        string[] splitText = text.Split(new char[] { '|' });
        txtTitle.text = splitText[0] + Environment.NewLine + splitText[1];
        txtSubtitle.text = splitText[2] + " " + collectedCoins;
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
    public void ClickFacebook()
    {
    }

    public void ClickForward()
    {
        ClickGoToMap();
    }

    #endregion
}
