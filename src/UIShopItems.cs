/*
 * Container that overrides the new-gift handler with an empty one, so gifts are not handled here.
 */
using UnityEngine;
using Zalmera;
using GetOffMyLawn;

public class UIShopItems : UIContainer
{
    #region EVENTS
    protected override void HandleOnNewGiftAdded(UIItem uiItem)
    {
    }
    #endregion
}
