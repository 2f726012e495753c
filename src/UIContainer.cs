/*
 * Base class for in-game item trays. Start subscribes the subclass's gift handler to new-gift
 * events and OnDestroy removes it. Subclasses create uiList in their own Init before gifts arrive.
 */
using UnityEngine;
using System.Collections.Generic;
using GetOffMyLawn;

public abstract class UIContainer : MonoBehaviour 
{
    public UIRootIngame rootRef;
    public UIItem itemPrefab;
    protected List<UIItem> uiList;

    void Start()
    {
        EventDispatcher.GetInstance ().OnNewGiftAdded += new EventDispatcher.NewGiftAdded(HandleOnNewGiftAdded);
    }

    protected abstract void HandleOnNewGiftAdded (UIItem uiItem);

    void OnDestroy()
    {
        EventDispatcher.GetInstance ().OnNewGiftAdded -= new EventDispatcher.NewGiftAdded(HandleOnNewGiftAdded);
    }
}
