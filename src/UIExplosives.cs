/*
 * Builds and maintains the explosive tray. Init creates one throwable item for each unlocked
 * explosive and lays them out leftward from x = -70. A gift flies either onto the existing item of
 * its type or, for a new type, to the next slot, where it joins the list. After 0.5 s
 * CompleteAdded either merges its count into the saved armory and destroys it, or adopts it as a
 * tray item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GetOffMyLawn;

public class UIExplosives : UIContainer 
{
    #region Initialization

    public void Init()
    {
        int i = 0;
        uiList = new List<UIItem> ();
        //init weapons
        foreach (Explosive item in DataStorage.Instance.SavedArmory.explosives) {
            if (item.IsUnlocked) {
                UIItem uiItem = Instantiate(itemPrefab) as UIItem;
                uiItem.transform.parent = this.transform;
                uiItem.transform.localScale = Vector3.one;
                uiItem.ShowDescription = !item.WasShowed;
                // Slots step 130 units to the left. For example, the third item (i = 2) sits at x
                // = -70 - 260 = -330.
                uiItem.GetComponent<RectTransform>().localPosition = new Vector2(-70 - i*130 , -70);
                uiItem.GetComponent<UIExplosive>().Type = item.Type;
                uiItem.name = item.Type.ToString();
                uiItem.SetAsParent();
                uiItem.Throwable = true;
                uiItem.Value = item.NumOfItems;
                uiList.Add(uiItem);
                i++;
            }
        }
    }

    #endregion 
        
    protected override void HandleOnNewGiftAdded (UIItem uiItem)
    {
        //if it is not weapon it return
        if (uiItem.GetComponent<UIExplosive> () == null) {
            return;
        }

        //if it is the same type, increase its value and destriy new one
        bool findItem = true;
        uiItem.transform.parent = this.transform;
        uiItem.transform.localScale = Vector3.one;
        foreach (UIItem item in uiList) {
            if (item.GetComponent<UIExplosive> ().Type == uiItem.GetComponent<UIExplosive> ().Type) {
                findItem = false;
                iTween.MoveTo (uiItem.gameObject, iTween.Hash (
                    "x", item.transform.localPosition.x,
                    "y", item.transform.localPosition.y,
                    "islocal", true,
                    "time", 0.5f));
            }
        }

        //if this item is newand not in container yet, add it
        if (findItem) {
            iTween.MoveTo (uiItem.gameObject, iTween.Hash (
                "x", -70 - uiList.Count * 130,
                "y", -70,
                "islocal", true,
                "time", 0.5f));

            uiList.Add (uiItem);
        }

        StartCoroutine (CompleteAdded (uiItem, findItem));        
    }

    IEnumerator CompleteAdded(UIItem uiItem, bool isNew)
    {
        // The wait equals the 0.5 s move tween. isNew is false when the type was already in the
        // tray.
        yield return new WaitForSeconds (0.5f);

        if (!isNew) {
            int newVal = 0;
            foreach (Explosive item in DataStorage.Instance.SavedArmory.explosives) {
                if (item.Type == uiItem.GetComponent<UIExplosive> ().Type) {
                    // The gift's displayed value is added to the saved count. Every tray item of
                    // that type then shows the total, and the gift object is destroyed.
                    item.NumOfItems += uiItem.Value;
                    newVal = item.NumOfItems;
                }
            }

            foreach (UIItem item in uiList) {
                if (item.GetComponent<UIExplosive> ().Type == uiItem.GetComponent<UIExplosive> ().Type) {
                    item.Value = newVal;
                }
            }

            Destroy (uiItem.gameObject);
        } else {
            uiItem.SetAsParent ();
            uiItem.Throwable = true;
            uiItem.name = uiItem.GetComponent<UIExplosive> ().Type.ToString ();
        }
    }

}
