using UnityEngine;
using System.Collections;
using GetOffMyLawn;

/// <summary>
/// Gift manager.
/// </summary>
public class GiftManager : MonoBehaviour {

    /// <summary>
    /// Start this instance.
    /// </summary>
    IEnumerator Start()
    {
        // After two seconds the level gives one coins gift.
        yield return new WaitForSeconds (2.0f);
        NewGift (ShopItem.Types.Coins);
    }

    /// <summary>
    /// Gifts the specified item type.
    /// </summary>
    /// <param name="itemType">Item type.</param>
    /// <param name="numOfItems">Number of items.</param>
    private void NewGift(object itemType, int numOfItems = 1)
    {
        // Gifts travel through the dispatcher, so any subscribed container or bar receives them.
        EventDispatcher.GetInstance().TriggerNewGift(itemType, numOfItems);
    }

}
