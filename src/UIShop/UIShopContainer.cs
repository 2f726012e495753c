/*
 * Holds the shop's tab content: FocusTab sets the heading text for the chosen category and shows
 * that category in the scroller.
 */
using UnityEngine;
using UnityEngine.UI;
using GetOffMyLawn;
using Zalmera;

namespace UIShop
{
    public class UIShopContainer : MonoBehaviour
    {

        public UIShopScroller scrollerRef;
        public Text txt;


        public void ClickPills()
        {
            // Both the pill click and the coin click send Specials through the dispatcher, and
            // UIRootShop turns that into ClickBtn and then FocusTab.
            EventDispatcher.GetInstance().TriggerFocusShopCategory(EnumShop.Specials);
        }

        public void ClickCoins()
        {
            EventDispatcher.GetInstance().TriggerFocusShopCategory(EnumShop.Specials);
        }

        public void FocusTab(EnumShop type)
        {
            if (type == EnumShop.Specials) txt.text = TextManager.Instance.label_TAB_SPECIALS;
            else if (type == EnumShop.Weapons) txt.text = TextManager.Instance.label_TAB_WEAPONS;
            else if (type == EnumShop.Explosives) txt.text = TextManager.Instance.label_TAB_EXPLOSIVES;
            else if (type == EnumShop.Defences) txt.text = TextManager.Instance.label_TAB_DEFENCES;
            scrollerRef.Show(type);
        }

    }
}
