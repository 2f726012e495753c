/*
 * Locked panel of an armory card that offers an unlock for coins or through an in-app purchase.
 * SetItem stores the ArmoryItem, activates the panel and writes both prices. A coin unlock either
 * shakes the button and asks for more coins, or bounces it. In the second case YCompleteScale
 * deducts the price, marks the item unlocked, redraws the parent card and raises the update-values
 * event. The in-app button only logs the item's in-app id.
 */
using UnityEngine;
using System.Collections;
using Zalmera;
using GetOffMyLawn;
using UnityEngine.UI;

namespace UIShop
{
    public class UIShopLocked : MonoBehaviour
    {
        public UIShopItemArmory parentRef;

        public Text txtTitle;
        public Text txtDescription;
        public Text txtPriceCoins;
        public Text txtPriceMoney;
        public Text txtUnlock;

        public Button btnCoins;
        public Button btnMoney;

        private object objModel;
        private bool isInteractable = true;

        public bool Active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public void SetItem(object objModel)
        {
            this.objModel = objModel;
            gameObject.SetActive(true);
            txtTitle.text = (TextManager.Instance.label_LOCKED.ToUpper());
            txtPriceCoins.text = ((ArmoryItem)objModel).UnlockPrice.ToString();
            txtPriceMoney.text = ((ArmoryItem)objModel).InAppUnlockPrice;
            txtUnlock.text = (TextManager.Instance.label_UNLOCK_IT_FOR.ToUpper());
        }

        public void ClickMore()
        {
            // The info text is the upper-cased name, a dash and the description, prefixed with an
            // asterisk.
            string msg = ((ArmoryItem) objModel).Name.ToUpper() + " - " + ((ArmoryItem) objModel).Description;
            EventDispatcher.GetInstance().TriggerShowWinInfo("*" + msg, UIWindowInfo.Type.Description, 0.0f);
        }

        public void ClickUnlockByCoins()
        {
            // The check is strict, so coins equal to the price are enough; example: 100 coins and
            // a price of 100 passes and leaves 0.
            if (DataStorage.Instance.SavedShop.Coins.NumOfItems < ((ArmoryItem) objModel).UnlockPrice)
            {
                iTween.ShakeRotation(btnCoins.gameObject, iTween.Hash("amount", Vector3.one * 2.0f, "time", 0.5f));
                EventDispatcher.GetInstance().TriggerShowWinInfo(TextManager.Instance.msg_NOT_ENOUGH_COINS, UIWindowInfo.Type.BuyCoins, 0.0f);
                return;
            }
            isInteractable = false;
            iTween.ScaleTo(btnCoins.gameObject, iTween.Hash("scale", Vector3.one * 1.1f, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            StartCoroutine(YCompleteScale());
        }

        public void ClickUnlockByMoney()
        {
            Debug.Log("in app: " + ((ArmoryItem) objModel).InAppID);
        }

        private IEnumerator YCompleteScale()
        {
            // 0.41 s outlasts the 0.4 s scale-up tween, so the scale-down starts only after it
            // ends; coins are deducted only at this point.
            yield return new WaitForSeconds(0.41f);
            iTween.ScaleTo(btnCoins.gameObject, iTween.Hash("scale", Vector3.one, "time", 0.4f, "easetype", iTween.EaseType.bounce));
            isInteractable = true;
            DataStorage.Instance.SavedShop.Coins.NumOfItems -= ((ArmoryItem)objModel).UnlockPrice;
            ((ArmoryItem) objModel).IsUnlocked = true;
            // The redraw now takes the parent's unlocked branch, which sets its locked panel
            // inactive.
            parentRef.SetItem(objModel);
            EventDispatcher.GetInstance().TriggerUpdateValues();
        }
    }
}
