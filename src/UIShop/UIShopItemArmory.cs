/*
 * Fills one armory card from an ArmoryItem: its title, its icons, and either the ammo and armory
 * subpanels or the locked panel. UIShopPanelArmory calls SetItem on each tab switch, and
 * UIShopLocked calls it again to redraw the card after an unlock.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIShop
{
    public class UIShopItemArmory : UIShopItem
    {
        public UIShopAmmo ammoRef;
        public UIShopArmory armoryRef;
        public UIShopLocked lockedRef;

        private object objModel;
        /// <summary>
        /// objModel must be an ArmoryItem; any other type makes the casts throw
        /// InvalidCastException.
        /// </summary>
        public override void SetItem (object objModel)
        {
            this.objModel = objModel;
            txtTitle.text = (((ArmoryItem)objModel).Name);
            foreach (Transform ic in icons)
            {
                // Every icon whose name contains the item name is shown, white when unlocked and
                // black when locked; the rest are hidden.
                if (ic.name.Contains((((ArmoryItem)objModel).Name)))
                {
                    ic.gameObject.SetActive(true);
                    if (((ArmoryItem)objModel).IsUnlocked)
                    {
                        ic.GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        ic.GetComponent<Image>().color = Color.black;
                    }
                }
                else
                {
                    ic.gameObject.SetActive(false);    
                }
            }
            if (((ArmoryItem)objModel).IsUnlocked)
            {
                lockedRef.Active = false;
                ammoRef.SetItem(objModel);
                armoryRef.SetItem(objModel);
            }
            else
            {
                lockedRef.SetItem(objModel);
                ammoRef.Active = false;
                armoryRef.Active = false;
            }
        }
    }
}
