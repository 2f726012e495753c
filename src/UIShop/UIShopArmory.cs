/*
 * Shows and sells the next upgrade level of a weapon, explosive or defence. SetItem picks the
 * title by model type, prices the next level from UpgradePrices and fills one pip per level
 * bought. ClickUpgrade checks coins and animates the button, and YCompleteScale then charges the
 * coins, raises the level, redraws and signals the shop counters to refresh.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using GetOffMyLawn;

namespace UIShop
{
    public class UIShopArmory : MonoBehaviour
    {
        public Text txtTitle;
        public Text txtPrice;
        public Transform container;
        public Button btn;

        object objModel;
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

            if (objModel is Weapon)
            {
                txtTitle.text = Zalmera.TextManager.Instance.label_UP_WEAPON.ToUpper();
            }
            else if (objModel is Explosive)
            {
                txtTitle.text = Zalmera.TextManager.Instance.label_UP_EXPLOSIVE.ToUpper();
            }
            else if (objModel is Defence)
            {
                txtTitle.text = Zalmera.TextManager.Instance.label_UP_DEFENCE.ToUpper();
            }

            // Level 5 is the cap. Below it, the price for the current level is shown; at it, the
            // buy button is hidden.
            if (((ArmoryItem)objModel).UpgradeLevel < 5)
            {
                txtPrice.text = ((ArmoryItem)objModel).UpgradePrices[((ArmoryItem)objModel).UpgradeLevel].ToString().ToUpper();
            }
            else
            {
                btn.gameObject.SetActive(false);
            }

            for (int i = 0; i < container.childCount; i++)
            {
                // With UpgradeLevel 3, the first three pips are dark red and the rest are
                // half-transparent.
                if (i < ((ArmoryItem)objModel).UpgradeLevel)
                {
                    container.GetChild(i).GetComponent<Image>().color = new Color(0.55f, 0.12f, 0.03f, 1);
                }
                else
                {
                    container.GetChild(i).GetComponent<Image>().color = new Color(1f, 1f, 1f, 0.5f);
                }
            }
        }

        // -------------------------> PUBLIC

        public void ClickUpgrade()
        {
            if (!isInteractable)
            {
                return;
            }

            if (DataStorage.Instance.SavedShop.Coins.NumOfItems < ((ArmoryItem)objModel).UpgradePrices[((ArmoryItem)objModel).UpgradeLevel])
            {
                EventDispatcher.GetInstance().TriggerShowWinInfo(Zalmera.TextManager.Instance.msg_NOT_ENOUGH_COINS, UIWindowInfo.Type.BuyCoins);
                iTween.ShakeRotation(btn.gameObject, iTween.Hash("amount", Vector3.one * 2, "time", 0.5f));
                return;
            }

            // Blocks further clicks until YCompleteScale finishes the 0.41 s delay and takes the
            // coins.
            isInteractable = false;
            iTween.ScaleTo(btn.gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            StartCoroutine(YCompleteScale());
        }

        IEnumerator YCompleteScale()
        {
            yield return new WaitForSeconds(0.41f);
            iTween.ScaleTo(btn.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            isInteractable = true;

            // The price is read at the current level before UpgradeLevel rises, so level 0 costs
            // UpgradePrices[0] and then becomes 1.
            DataStorage.Instance.SavedShop.Coins.NumOfItems -= ((ArmoryItem)objModel).UpgradePrices[((ArmoryItem)objModel).UpgradeLevel];

            ((ArmoryItem)objModel).UpgradeLevel++;
            SetItem(objModel);

            EventDispatcher.GetInstance().TriggerUpdateValues();
        }

    }
}
