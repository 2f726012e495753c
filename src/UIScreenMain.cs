/*
 * Main-menu buttons that forward to UIRootMain: settings swaps screens within the scene, while
 * play, shop and quit go through the root's fade coroutines.
 */
using UnityEngine;
using Zalmera;

public class UIScreenMain : UIScreen
{
    public UIRootMain rootRef;

    void Start()
    {
    }

    public void ClickPlay()
    {
        rootRef.GoToMap();
    }

    public void ClickShop()
    {
        rootRef.GoToShop();    
    }

    public void ClickHowTo()
    {

    }

    public void ClickSettings()
    {
        rootRef.ShowScreen(rootRef.settingsRef);
    }

    public void ClickQuit()
    {
        rootRef.Quit();
    }
}
