/*
 * Fills one special-offer card from a ShopBundle, showing its title, description and price string
 * as given, with the buy label upper-cased; a model that is not a ShopBundle makes the casts
 * throw.
 */
using UnityEngine;
using UnityEngine.UI;
using Zalmera;
namespace UIShop
{
    public class UIShopItemSpecial : UIShopItem
    {
        public Text txtDescription;
        public Text txtBuy;
        public Text txtPrice;

        public override void SetItem(object objModel)
        {
            txtTitle.text = (((ShopBundle)objModel).Title);
            txtDescription.text = (((ShopBundle)objModel).Description);
            txtBuy.text = (TextManager.Instance.label_BUY_FOR.ToUpper());
            txtPrice.text = (((ShopBundle)objModel).Price);
        }
    }
}
