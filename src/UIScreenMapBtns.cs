/*
 * Map-scene buttons: home and shop call UIRootMap directly, while coins, lives and level raise
 * EventDispatcher events that UIRootMap handles by opening a window or loading the level.
 */
using UnityEngine;
using Zalmera;
using GetOffMyLawn;

public class UIScreenMapBtns : UIScreen
{
    public UIRootMap rootRef;

    public void ClickHome()
    {
        rootRef.GoToMain();
    }

    public void ClickShop()
    {
        rootRef.GoToShop();
    }

    public void ClickCoins()
    {
        EventDispatcher.GetInstance().TriggerShowWinInapp();
    }

    public void ClickLives()
    {
        EventDispatcher.GetInstance().TriggerShowWinLives();
    }

    /// <summary>
    /// The level button: UIRootMap loads the level on this event.
    /// </summary>
    public void ClickLevel()
    {
        EventDispatcher.GetInstance().TriggerSelectedLevel();
    }
}
