/*
 * Armory page: Show positions the page, then fills each item card from the list in DataStorage's
 * SavedArmory that matches the requested type, card i taking entry i.
 */
using UnityEngine;

namespace UIShop
{
    public class UIShopPanelArmory : UIShopPanel
    {
        public UIShopItem[] items;

        public void Show(EnumShop type)
        {
            Show();
            switch (type)
            {
                case EnumShop.Weapons:
                    // The card count drives the loop, so the list must hold at least items.Length
                    // entries; any other type only positions the page and leaves the cards as they
                    // were.
                    for (var i = 0; i < items.Length; i++)
                    {
                        items[i].SetItem(DataStorage.Instance.SavedArmory.weapons[i]); 
                    }
                    break;
                case EnumShop.Explosives:
                    for (var i = 0; i < items.Length; i++)
                    {
                        items[i].SetItem(DataStorage.Instance.SavedArmory.explosives[i]);
                    }
                    break;
                case EnumShop.Defences:
                    for (var i = 0; i < items.Length; i++)
                    {
                        items[i].SetItem(DataStorage.Instance.SavedArmory.defences[i]);
                    }
                    break;
            }
            
        }
    }
}
