/*
 * Drives the in-game HUD. Init subscribes five dispatcher events, initialises the item panels,
 * coins, middle and boba widgets, and fades the screen in. Event handlers open the pause, loser,
 * winner and message windows over a black backdrop, and spawn gift items that pop into the shop
 * panel. Scene changes go through ILoadScene, so the fader covers the screen before DataStorage
 * loads the next scene. OnDestroy removes the same five handlers that Init adds, so the two must
 * stay paired.
 */
using UnityEngine;
using System.Collections;
using System;
using GetOffMyLawn;
using Zalmera;

public class UIRootIngame : MonoBehaviour
{
    public UIWeapons weaponsRef;
    public UIDefences defencesRef;
    public UIExplosives explosivesRef;
    public UIMiddle middleRef;
    public UIShopItems shopItemsRef;
    public UICoins coinsRef;
    public UIScreenBlack blackRef;
    public UIWindowPause pauseRef;
    public UIWindowLosser losserRef;
    public UIWindowWinner winnerRef;
    public UIWindowMsgBox msgBoxRef;
    public UIBoba bobaRef;

    public UIScreenFader faderRef;



    /// <summary>
    /// Calling this twice would add every handler a second time, and OnDestroy removes only one
    /// copy of each.
    /// </summary>
    public void Init()
    {
        EventDispatcher.GetInstance().OnMatchFinished += HandleOnMatchFinished;
        EventDispatcher.GetInstance().OnPauseMatch += HandleOnPauseMatch;
        EventDispatcher.GetInstance().OnLosser += HandleOnLosser;
        EventDispatcher.GetInstance().OnNewGift += HandleOnNewGift;
        EventDispatcher.GetInstance().OnShowMsgBox += HandleOnShowMsgBox;
        weaponsRef.Init();
        explosivesRef.Init();
        defencesRef.Init();
        coinsRef.Init();
        middleRef.Init();
        bobaRef.Init();
        StartCoroutine(IFader());
    }

    public void GoToMain()
    {
        StartCoroutine(ILoadScene(DataStorage.EnumScene.Main));
    }
    public void GoToMap()
    {
        StartCoroutine(ILoadScene(DataStorage.EnumScene.Map));
    }
    public void GoToIngame()
    {
        StartCoroutine(ILoadScene(DataStorage.EnumScene.Ingame));
    }

    // ------------- PRIVATE ---------

    IEnumerator IFader()
    {
        // Covers the screen at once, holds it for 0.5 s, then fades out over 0.3 s.
        faderRef.FillScreen();
        yield return new WaitForSeconds(0.5f);
        faderRef.FadeOut(0.3f);
    }
    IEnumerator ILoadScene(DataStorage.EnumScene scene)
    {
        // The 0.4 s wait outlasts the 0.3 s fade-in, so the screen is fully covered when the scene
        // loads.
        faderRef.FadeIn(0.3f);
        yield return new WaitForSeconds(0.4f);
        DataStorage.Instance.LoadScene(scene);
    }

    void HandleOnNewGift(object itemType, int numOfItems)
    {
        GameObject ob = null;
        bool isFirstEp = false;
        bool showDescription = true;

        Type t;
        System.Reflection.FieldInfo element;
        object obInstance = null;

        try
        {
            // If Armory has no public field named after the item, GetField returns null and
            // GetValue throws, so the catch looks the name up on Shop instead.
            t = typeof(Armory);
            element = t.GetField(itemType.ToString());
            obInstance = element.GetValue(DataStorage.Instance.SavedArmory);
        }
        catch
        {
            t = typeof(Shop);
            element = t.GetField(itemType.ToString());
            obInstance = element.GetValue(DataStorage.Instance.SavedShop);
        }

        // The saved object's runtime type picks which prefab to clone and which enum the item name
        // is parsed into.
        if (obInstance is Weapon)
        {
            // showDescription holds the saved WasShowed flag and is inverted when assigned below,
            // so only items not yet shown get a description.
            showDescription = (obInstance as Weapon).WasShowed;
            ob = Instantiate(weaponsRef.itemPrefab.gameObject) as GameObject;
            ob.GetComponent<UIWeapon>().Type = (Weapon.Types)Enum.Parse(typeof(Weapon.Types), itemType.ToString());
        }
        else if (obInstance is Explosive)
        {
            showDescription = (obInstance as Explosive).WasShowed;
            ob = Instantiate(explosivesRef.itemPrefab.gameObject) as GameObject;
            ob.GetComponent<UIExplosive>().Type = (Explosive.Types)Enum.Parse(typeof(Explosive.Types), itemType.ToString());
        }
        else if (obInstance is Defence)
        {
            showDescription = (obInstance as Defence).WasShowed;
            // A Defence whose item value is 0 is marked so that its count text is blanked instead
            // of set.
            if ((int)itemType == 0)
            {
                isFirstEp = true;
            }
            ob = Instantiate(defencesRef.itemPrefab.gameObject) as GameObject;
            ob.GetComponent<UIDefence>().Type = (Defence.Types)Enum.Parse(typeof(Defence.Types), itemType.ToString()); ;
        }
        else if (obInstance is ShopItem)
        {
            showDescription = (obInstance as ShopItem).WasShowed;
            ob = Instantiate(shopItemsRef.itemPrefab.gameObject) as GameObject;
            ob.GetComponent<UIShopItem>().Type = (ShopItem.Types)Enum.Parse(typeof(ShopItem.Types), itemType.ToString());
        }
        // Gifts are parented to the shop items panel, start at one tenth scale and spring to full
        // size over 0.5 s.
        ob.transform.parent = shopItemsRef.transform;
        ob.transform.localScale = Vector3.one * 0.1f;
        iTween.ScaleTo(ob.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.5f, "islocal", true, "easetype", iTween.EaseType.elastic));
        // The integer Random.Range excludes its upper bound, so x is picked from -300 up to 499.
        ob.GetComponent<RectTransform>().localPosition = new Vector2(UnityEngine.Random.Range(-300, 500), UnityEngine.Random.Range(-210, -300));

        // A panel that takes the gift as a new entry later renames it to its bare type.
        ob.name = itemType.ToString() + "_NEW";
        ob.GetComponent<UIItem>().ShowDescription = !showDescription;
        if (!isFirstEp)
        {
            ob.GetComponent<UIItem>().Value = numOfItems;
        }
        else
        {
            ob.GetComponent<UIItem>().Txt.text = string.Empty;
        }
        ob.GetComponent<UIItem>().SetAsNew();
    }

    void HandleOnPauseMatch(bool isPause)
    {
        if (isPause)
        {
            // The subtitle must hold at least two '|' parts, because UIWindowPause splits it.
            pauseRef.Show(TextManager.Instance.label_PAUSE, TextManager.Instance.generics_LIST[0]);
            blackRef.Show();
        }
        else
        {
            pauseRef.Hide();
            blackRef.Hide();
        }
    }

    void HandleOnLosser()
    {
        // The loser, winner and message-box handlers each call Pause(false) before opening their
        // window, and the window buttons later call Resume(true).
        DataStorage.Instance.Pause(false);
        losserRef.Show(TextManager.Instance.msg_LOSER);
        blackRef.Show();
    }

    void HandleOnMatchFinished()
    {
        DataStorage.Instance.Pause(false);
        // The winner window shows the coin total read from the HUD coin counter.
        winnerRef.Show(TextManager.Instance.msg_WINNER, coinsRef.Value);
        blackRef.Show();
    }
    void HandleOnShowMsgBox(string objName, string message)
    {
        DataStorage.Instance.Pause(false);
        blackRef.Show();
        msgBoxRef.Show(objName, message);
    }

    #region LIFE_CYCLE

    void OnDestroy()
    {
        // Removing the handlers keeps the dispatcher from calling into this destroyed object.
        EventDispatcher.GetInstance().OnMatchFinished -= HandleOnMatchFinished;
        EventDispatcher.GetInstance().OnPauseMatch -= HandleOnPauseMatch;
        EventDispatcher.GetInstance().OnLosser -= HandleOnLosser;
        EventDispatcher.GetInstance().OnNewGift -= HandleOnNewGift;
        EventDispatcher.GetInstance().OnShowMsgBox -= HandleOnShowMsgBox;
    }

    #endregion
}
