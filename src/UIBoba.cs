/*
 * Drives a bar that fills when a boba is attacked and drains over time. Each attack adds one and
 * restarts a 3-second drain timer. Each drain step removes one and schedules another until the
 * count reaches zero. A bobba-sanity gift flies to the bar, and when that move ends it raises the
 * maximum by one. Each change tweens the fill toward cVal divided by MAX and rewrites the
 * "cVal/MAX" label.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Linq;
using GetOffMyLawn;

/// <summary>
/// UI boba.
/// </summary>
public class UIBoba : UIBar 
{
    int cVal = 0;
    /// <summary>
    /// Stays -1 until Init reads the bought item count from the saved shop.
    /// </summary>
    int MAX = -1;
	
    /// <summary>
    /// Init must run before any attack or gift event reaches this bar, since it subscribes the
    /// handlers and sets MAX.
    /// </summary>
    public void Init()
    {
        EventDispatcher.GetInstance ().OnNewGiftAdded += new EventDispatcher.NewGiftAdded (HandleOnNewGiftAdded);
        EventDispatcher.GetInstance().OnBobaWasAttacked += new EventDispatcher.BobaWasAttacked(BarIncreaseByOne);
        MAX = DataStorage.Instance.SavedShop.BobbaSanity.NumOfItems;
        txtVal.text = cVal + "/" + MAX;
        imgBar.fillAmount = 0;
    }

    #region Handlers

    void HandleOnNewGiftAdded (UIItem uiItem)
    {
        //if it is not weapon it return
        if (uiItem.GetComponent<UIShopItem> () == null) {
            return;
        }

        //if it is the same type, increase its value and destriy new one
        if (uiItem.GetComponent<UIShopItem> ().Type == ShopItem.Types.BobbaSanity) {
            iTween.MoveTo (uiItem.gameObject, iTween.Hash (
                "x", this.transform.localPosition.x,
                "y", this.transform.localPosition.y,
                "islocal", true,
                "time", 0.5f,
                "oncomplete", "CompleteMove",
                "oncompleteparams", uiItem,
                "oncompletetarget", this.gameObject));
        }
    }

    #endregion

    #region ITween stuff

    void BarDecreaseByOne()
    {
        cVal--;
        cVal = Mathf.Clamp (cVal, 0, MAX);
        // Mathf.Max(MAX, 1) keeps the divisor at 1 or more when MAX is 0 or -1. For example, MAX 4
        // and cVal 3 give a target fill of 0.25 × 3 = 0.75.
        iTween.ValueTo(gameObject, iTween.Hash("from", imgBar.fillAmount, "to", (1.0f / Mathf.Max(MAX, 1)) * cVal, "time", 0.3f, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject));
        txtVal.text = cVal + "/" + MAX;

        if (cVal != 0) {
            Invoke ("BarDecreaseByOne", 3.0f);
        }
    }

    void BarIncreaseByOne()
    {
        // Canceling first leaves a single pending drain, so a run of attacks pushes the next
        // decrease to 3 seconds after the latest one.
        CancelInvoke ("BarDecreaseByOne");
        Invoke ("BarDecreaseByOne", 3.0f);
        cVal++;
        cVal = Mathf.Clamp (cVal, 0, MAX);
        iTween.ValueTo(gameObject, iTween.Hash("from", imgBar.fillAmount, "to", (1.0f / Mathf.Max(MAX, 1)) * cVal, "time", 0.3f, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject));
        txtVal.text = cVal + "/" + MAX;
    }

    void OnUpdate(float val)
    {
        imgBar.fillAmount = val;
    }

    /// <summary>
    /// iTween calls this with the gift as its parameter. The maximum grows before the fill is
    /// recomputed, and then the gift object is destroyed.
    /// </summary>
    void CompleteMove(UIItem item)
    {
        MAX ++;
        cVal = Mathf.Clamp (cVal, 0, MAX);
        iTween.ValueTo(gameObject, iTween.Hash("from", imgBar.fillAmount, "to", (1.0f / Mathf.Max(MAX, 1)) * cVal, "time", 0.3f, "onupdate", "OnUpdate", "oncompletetarget", this.gameObject));
        txtVal.text = cVal + "/" + MAX;
        Destroy (item.gameObject);
    }    

    #endregion

    void OnDestroy()
    {
        EventDispatcher.GetInstance ().OnNewGiftAdded -= new EventDispatcher.NewGiftAdded (HandleOnNewGiftAdded);
        EventDispatcher.GetInstance().OnBobaWasAttacked -= new EventDispatcher.BobaWasAttacked(BarIncreaseByOne);
    }
}
