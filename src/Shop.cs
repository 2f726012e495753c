/*
 * Serializable set of five shop items, each starting unshown with zero items. The constructor puts
 * these same instances into list, so a change made through a named field also shows in the list.
 */
using System;
using System.Collections.Generic;

[Serializable]
public class Shop {
    public ShopItem Coins = new ShopItem (ShopItem.Types.Coins, wasShowed: false, numOfItems: 0);
    public ShopItem Pills = new ShopItem (ShopItem.Types.Pills, wasShowed: false, numOfItems: 0);
    public ShopItem BobbaSanity = new ShopItem (ShopItem.Types.BobbaSanity, wasShowed: false, numOfItems: 0);
    public ShopItem DogAttackTime = new ShopItem(ShopItem.Types.DogAttackTime, wasShowed: false, numOfItems: 0);
    public ShopItem DogTimer = new ShopItem(ShopItem.Types.DogTimer, wasShowed: false, numOfItems: 0);

    public List<ShopItem> list = new List<ShopItem> ();

    public Shop () {
        list.Add (Coins);
        list.Add (Pills);
        list.Add (BobbaSanity);
        list.Add(DogAttackTime);
        list.Add(DogTimer);
    }
}
