/*
 * Runs the shop scene. Start is a coroutine: it subscribes three dispatcher events, prepares the
 * bundle list, fades the screen in, fills the pill and coin counters and selects the first tab. A
 * tab changes either when a button calls ClickBtn or when the focus-category event arrives, and
 * that event also lands in ClickBtn, so button index i must match EnumShop value i. The home and
 * map buttons fade the screen out and then load a scene.
 */
using UnityEngine;
using System.Collections;
using GetOffMyLawn;
using UnityEngine.UI;

namespace UIShop
{
    public class UIRootShop : MonoBehaviour
    {
        public UIScreenFader faderRef;
        public UIScreenBlack blackRef;
        public UIWindowInfo infoRef;
        public UIShopContainer containerRef;
        public Text txtPills;
        public Text txtCoins;
        public Button[] btnsSelection;

        // ------------- PRIVATE ------------

        IEnumerator Start()
        {
            EventDispatcher.GetInstance().OnFocusShopCategory += HandleOnFocusShopCategory;
            EventDispatcher.GetInstance().OnShowWinInfo += HandleOnShowWinInfo;
            EventDispatcher.GetInstance().OnUpdateValues += HandleOnUpdateValues;

            DataStorage.Instance.InitBundleList();
            faderRef.FillScreen();
            yield return new WaitForSeconds(0.1f);
            faderRef.FadeOut(0.3f);

            // The counters are filled once here and again on every update-values event raised
            // after a purchase.
            HandleOnUpdateValues();

            // Start at Specials
            ClickBtn(0);
        }

        void HandleOnUpdateValues()
        {
            txtPills.text = "x" + DataStorage.Instance.SavedShop.Pills.NumOfItems;
            txtCoins.text = "x" + DataStorage.Instance.SavedShop.Coins.NumOfItems;
        }

        void HandleOnShowWinInfo(string message, UIWindowInfo.Type type, float delay = 0)
        {
            blackRef.Show();
            infoRef.Show(message, type, delay);
        }

        void HandleOnFocusShopCategory(EnumShop type)
        {
            ClickBtn((int)type);
        }

        // ------------- PUBLIC  ------------
        public void ClickBtn(int indexBtn)
        {
            // The chosen button is tinted darker and raised to y 450, and every other button is
            // lighter and sits at y 425, so the active tab stands 25 units higher.
            for (int i = 0; i < btnsSelection.Length; i++)
            {
                if (i == indexBtn)
                {
                    btnsSelection[i].GetComponent<Image>().color = new Color(0.85f, 0.79f, 0.67f, 1f);
                    btnsSelection[i].transform.localPosition = new Vector3(btnsSelection[i].transform.localPosition.x, 450, 0);
                }
                else
                {
                    btnsSelection[i].GetComponent<Image>().color = new Color(0.95f, 0.9f, 0.8f, 1f);
                    btnsSelection[i].transform.localPosition = new Vector3(btnsSelection[i].transform.localPosition.x, 425, 0);
                }
            }
            // The index is cast straight to EnumShop, so a value outside the enum still reaches
            // FocusTab.
            containerRef.FocusTab((EnumShop)indexBtn);
        }


        public void ClickHome()
        {
            StartCoroutine(IMain());
        }
        public void ClickMap()
        {
            StartCoroutine(IMap());
        }

        IEnumerator IMain()
        {
            faderRef.FadeIn(0.3f);
            // Waiting 0.4 s lets the 0.3 s fade-in finish before the scene loads.
            yield return new WaitForSeconds(0.4f);
            DataStorage.Instance.LoadScene(DataStorage.EnumScene.Main);
        }
        IEnumerator IMap()
        {
            faderRef.FadeIn(0.3f);
            yield return new WaitForSeconds(0.4f);
            DataStorage.Instance.LoadScene(DataStorage.EnumScene.Map);
        }

        #region LIFE_CYCLE

        void OnDestroy()
        {
            // Unsubscribing stops the dispatcher from calling into this destroyed object.
            EventDispatcher.GetInstance().OnFocusShopCategory -= HandleOnFocusShopCategory;
            EventDispatcher.GetInstance().OnShowWinInfo -= HandleOnShowWinInfo;
            EventDispatcher.GetInstance().OnUpdateValues -= HandleOnUpdateValues;
        }

        #endregion
    }
}
