/*
 * Abstract base for shop entries: it holds a title and icons, toggles visibility through Active,
 * and leaves SetItem to subclasses.
 */
using UnityEngine;
using UnityEngine.UI;

namespace UIShop
{
    public abstract class UIShopItem : MonoBehaviour
    {

        public Text txtTitle;
        public Transform icons;

        public bool Active
        {
            get { return gameObject.activeSelf; }
            set { gameObject.SetActive(value); }
        }

        public abstract void SetItem(object objModel);
    }
}
