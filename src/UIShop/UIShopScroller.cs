/*
 * Switches the shop between its four pages. For the requested type it moves the other pages off
 * view, shows and refills the chosen one from DataStorage, and points the ScrollRect's content at
 * it so scrolling moves that page. A type matching none of the four branches changes nothing.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIShop
{
    public class UIShopScroller : MonoBehaviour
    {
        public UIShopPanelSpecials specialPanelRef;

        public UIShopPanelArmory weaponsPanelRef;
        public UIShopPanelArmory explosivesPanelRef;
        public UIShopPanelArmory defencesPanelRef;

        public void Show(EnumShop type)
        {
            if (type == EnumShop.Specials)
            {
                weaponsPanelRef.Active = false;
                explosivesPanelRef.Active = false;
                defencesPanelRef.Active = false;
                // The specials page is refilled from DataStorage on every visit to Specials.
                specialPanelRef.Show(DataStorage.Instance.BundlesList);
                GetComponent<ScrollRect>().content = specialPanelRef.GetComponent<RectTransform>();
            }
            else if (type == EnumShop.Weapons)
            {
                specialPanelRef.Active = false;
                // Armory pages are refilled on every switch, so an unlock made on an earlier visit
                // shows up.
                weaponsPanelRef.Show(type);
                explosivesPanelRef.Active = false;
                defencesPanelRef.Active = false;
                // Without retargeting content, the ScrollRect would keep scrolling the page that
                // was just moved away.
                GetComponent<ScrollRect>().content = weaponsPanelRef.GetComponent<RectTransform>();
            }
            else if (type == EnumShop.Explosives)
            {
                specialPanelRef.Active = false;
                weaponsPanelRef.Active = false;
                explosivesPanelRef.Show(type);
                defencesPanelRef.Active = false;
                GetComponent<ScrollRect>().content = explosivesPanelRef.GetComponent<RectTransform>();
            }
            else if (type == EnumShop.Defences)
            {
                specialPanelRef.Active = false;
                weaponsPanelRef.Active = false;
                explosivesPanelRef.Active = false;
                defencesPanelRef.Show(type);
                GetComponent<ScrollRect>().content = defencesPanelRef.GetComponent<RectTransform>();
            }
        }
    }
}
