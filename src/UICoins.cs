/*
 * Animates each coin gift into this counter and adds its value to the total. Init subscribes to
 * the dispatcher's new-gift event and shows the starting total, so gifts that arrive before Init
 * are not counted. For a coin gift, the item is tweened to this counter's local position over 0.5
 * s. A coroutine waits the same 0.5 s, then adds the value, refreshes the text and destroys the
 * item. OnDestroy removes the subscription.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GetOffMyLawn;

public class UICoins : MonoBehaviour
{
    public Text txt;
    private int cVal;
    public int Value { get { return cVal; } }

    public void Init()
    {
        EventDispatcher.GetInstance().OnNewGiftAdded += HandleOnNewGiftAdded;
        txt.text = cVal.ToString();
    }

    /// <summary>
    /// Only coin gifts are counted; other gifts are left to their own bars and containers.
    /// </summary>
    void HandleOnNewGiftAdded(UIItem uiItem)
    {
        if (uiItem.GetComponent<UIShopItem>() == null)
        {
            return;
        }
        if (uiItem.GetComponent<UIShopItem>().Type == ShopItem.Types.Coins)
        {
            uiItem.transform.localScale = Vector3.one;
            iTween.MoveTo(uiItem.gameObject, iTween.Hash("x", transform.localPosition.x, "y", transform.localPosition.y, "islocal", true, "time", 0.5f, "oncomplete", "CompleteMove", "oncompleteparams", uiItem, "oncompletetarget", this.gameObject));
            StartCoroutine(ICompleteAdded(uiItem));
        }
    }

    private IEnumerator ICompleteAdded(UIItem uiItem)
    {
        yield return new WaitForSeconds(0.5f);
        // Example: a total of 10 and a gift worth 5 shows 15.
        cVal += uiItem.Value;
        txt.text = cVal.ToString();
        Destroy(uiItem.gameObject);
    }

    void OnDestroy()
    {
        EventDispatcher.GetInstance().OnNewGiftAdded -= HandleOnNewGiftAdded;
    }
}
