/*
 * Specials page: card i gets the bundle whose Order equals i, the last such bundle wins if several
 * match, and cards with no match keep their previous content.
 */
using UnityEngine;
using System.Collections.Generic;

namespace UIShop
{
    public class UIShopPanelSpecials : UIShopPanel
    {
        public UIShopItemSpecial[] items;

        public void Show(List<ShopBundle> list)
        {
            Show();
            for (int i = 0; i < items.Length; i++)
            {
                foreach (ShopBundle sb in list)
                {
                    if (i == sb.Order)
                    {
                        items[i].SetItem(sb);
                    }
                }
            }
        }
    }
}
