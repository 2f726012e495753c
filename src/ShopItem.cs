/*
 * Records one shop item's type, whether it has been shown, and how many items it holds.
 */
using System;

public class ShopItem {
    public Types Type;
    public bool WasShowed;
    public int NumOfItems;

    public ShopItem (Types type, bool wasShowed, int numOfItems) {
        this.Type = type;
        this.WasShowed = wasShowed;
        this.NumOfItems = numOfItems;
    }

    public enum Types
    {
        Coins,
        Pills,
        BobbaSanity,
        DogAttackTime,
        DogTimer
    }
}
