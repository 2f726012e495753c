/*
 * Shows and sells one ammo purchase or clip upgrade for the model given to SetItem. A shotgun
 * model shows its clip-upgrade tier as a row of pips, with a price taken from ClipPrices. Any
 * other model shows its current ammo and its AmmoPrice. ClickUpgrade checks coins, plays a bounce
 * and starts YCompleteScale, which charges the coins, updates the model, redraws through SetItem
 * and raises the update-values event so the shop counters refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GetOffMyLawn;
using Zalmera;

namespace UIShop
{
    public class UIShopAmmo : MonoBehaviour
    {
        public Text txtTitle;
        public Text txtPrice;
        public Text txtNumOfItems;
        public Transform container;
        public Button btnUp;

        /// <summary>
        /// Held as object and cast at each use, and the non-shotgun path requires an ArmoryItem.
        /// </summary>
        object objModel;
        /// <summary>
        /// False while the buy animation runs, so repeated clicks during it are ignored.
        /// </summary>
        bool isInteractable = true;

        public bool Active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public void SetItem(object objModel)
        {
            this.objModel = objModel;
            gameObject.SetActive(true);

            if (objModel is Weapon && ((Weapon)objModel).Type == Weapon.Types.Shotgun)
            {
                // ClipPrices is indexed by UpgradeClip; once every clip upgrade is bought the
                // button is hidden.
                if (((Weapon)objModel).UpgradeClip < ((Weapon)objModel).ClipPrices.Length)
                {
                    txtPrice.text = ((Weapon)objModel).ClipPrices[((Weapon)objModel).UpgradeClip].ToString().ToUpper();
                }
                else
                {
                    btnUp.gameObject.SetActive(false);
                }
                txtTitle.text = TextManager.Instance.label_UP_CLIP.ToUpper();

                container.gameObject.SetActive(true);
                txtNumOfItems.gameObject.SetActive(false);

                for (int i = 0; i < container.childCount; i++)
                {
                    // Pips before UpgradeClip are filled dark red and the rest are
                    // half-transparent: with UpgradeClip 2 and four pips, the first two are
                    // filled.
                    if (i < ((Weapon)objModel).UpgradeClip)
                    {
                        container.GetChild(i).GetComponent<Image>().color = new Color(0.55f, 0.12f, 0.03f, 1);
                    }
                    else
                    {
                        container.GetChild(i).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                    }
                }
            }
            else
            {
                container.gameObject.SetActive(false);
                txtNumOfItems.gameObject.SetActive(true);

                if (objModel is Weapon)
                {
                    // For weapons the title ends with MaxClip, the number of rounds one purchase
                    // adds.
                    txtTitle.text = TextManager.Instance.label_BUY_AMMO.ToUpper() + ": " + ((Weapon)objModel).MaxClip;
                }
                else
                {
                    txtTitle.text = TextManager.Instance.label_BUY_AMMO.ToUpper();
                }
                txtNumOfItems.text = TextManager.Instance.label_CURRENT_AMMO + ": " + ((ArmoryItem)objModel).NumOfItems;
                txtPrice.text = ((ArmoryItem)objModel).AmmoPrice.ToString();
            }
        }

        // -------------------------> PUBLIC

        public void ClickMore()
        {
            string title = ((ArmoryItem)objModel).Name.ToUpper() + " - " + ((ArmoryItem)objModel).Description;

            EventDispatcher.GetInstance().TriggerShowWinInfo(title, UIWindowInfo.Type.Description);
        }

        public void ClickUpgrade()
        {
            if (!isInteractable)
            {
                return;
            }

            // A shotgun that passes the clip-price test still falls through to the AmmoPrice test
            // below.
            if (objModel is Weapon && ((Weapon)objModel).Type == Weapon.Types.Shotgun && DataStorage.Instance.SavedShop.Coins.NumOfItems < ((Weapon)objModel).ClipPrices[((Weapon)objModel).UpgradeClip])
            {
                EventDispatcher.GetInstance().TriggerShowWinInfo(TextManager.Instance.msg_NOT_ENOUGH_COINS, UIWindowInfo.Type.BuyCoins);
                iTween.ShakeRotation(btnUp.gameObject, iTween.Hash("amount", Vector3.one * 2, "time", 0.5f));
                return;
            }
            else if (DataStorage.Instance.SavedShop.Coins.NumOfItems < ((ArmoryItem)objModel).AmmoPrice)
            {
                EventDispatcher.GetInstance().TriggerShowWinInfo(TextManager.Instance.msg_NOT_ENOUGH_COINS, UIWindowInfo.Type.BuyCoins);
                iTween.ShakeRotation(btnUp.gameObject, iTween.Hash("amount", Vector3.one * 2, "time", 0.5f));
                return;
            }

            // Coins are not taken here; the charge happens after the 0.41 s delay in
            // YCompleteScale.
            isInteractable = false;
            iTween.ScaleTo(btnUp.gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            StartCoroutine(YCompleteScale());
        }

        IEnumerator YCompleteScale()
        {
            // Waiting 0.41 s lets the 0.4 s scale-up finish before the button scales back down.
            yield return new WaitForSeconds(0.41f);
            iTween.ScaleTo(btnUp.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            isInteractable = true;

            if (objModel is Weapon)
            {
                if (((Weapon)objModel).Type == Weapon.Types.Shotgun)
                {
                    // The price is read at the current tier before UpgradeClip is incremented;
                    // swapping the two steps would charge the next tier's price.
                    DataStorage.Instance.SavedShop.Coins.NumOfItems -= ((Weapon)objModel).ClipPrices[((Weapon)objModel).UpgradeClip];
                    ((Weapon)objModel).UpgradeClip++;
                }
                else
                {
                    ((Weapon)objModel).NumOfItems += ((Weapon)objModel).MaxClip;
                    // Example: with MaxClip 10 and AmmoPrice 50, 3 rounds and 200 coins become 13
                    // rounds and 150 coins.
                    DataStorage.Instance.SavedShop.Coins.NumOfItems -= ((ArmoryItem)objModel).AmmoPrice;
                }
            }
            else
            {
                ((ArmoryItem)objModel).NumOfItems++;
                // Non-weapon items gain one unit per purchase.
                DataStorage.Instance.SavedShop.Coins.NumOfItems -= ((ArmoryItem)objModel).AmmoPrice;
            }

            SetItem(objModel);

            // Raising this event refreshes the pill and coin counters in UIRootShop.
            EventDispatcher.GetInstance().TriggerUpdateValues();
        }

    }
}
