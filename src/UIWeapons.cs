/*
 * Builds the HUD weapon row from the saved armory and merges gifted weapons into it. Init places
 * one item for each unlocked weapon, plus the shotgun in every case, each 130 units to the right
 * of the last. HandleOnNewGiftAdded moves an arriving gift onto the matching row item or onto the
 * next free slot. After the 0.5 s move, CompleteAdded either adds the gift's count to the saved
 * weapon and destroys the gift, or turns the gift into a regular row item.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GetOffMyLawn;

public class UIWeapons : UIContainer
{

    public void Init()
    {

        int index = 0;
        uiList = new List<UIItem>();

        foreach (Weapon w in DataStorage.Instance.SavedArmory.weapons)
        {
            if (w.IsUnlocked || w.Type == Weapon.Types.Shotgun)
            {
                UIItem item = Instantiate(itemPrefab) as UIItem;
                item.transform.parent = transform;
                item.transform.localScale = Vector3.one;
                // x is 20 plus 130 per weapon already placed, so the third placed weapon, at index
                // 2, sits at x 280.
                item.GetComponent<RectTransform>().localPosition = new Vector2(20 + (index * 130), -70f);

                item.ShowDescription = !w.WasShowed;

                item.GetComponent<UIWeapon>().Type = w.Type;
                item.name = w.Type.ToString();
                item.SetAsParent();
                item.Throwable = false;
                item.GetComponent<UIWeapon>().AddClickEvent();

                item.Value = w.NumOfItems;

                uiList.Add(item);

                index += 1;
            }
        }
    }

    // ----------- PROTECTED -----------

    protected override void HandleOnNewGiftAdded(UIItem uiItem)
    {
        // Gifts of other kinds are left to other containers.
        if (uiItem.GetComponent<UIWeapon>() == null) return;

        bool isNew = true;

        uiItem.transform.parent = transform;
        uiItem.transform.localScale = Vector3.one;

        foreach (UIItem item in uiList)
        {
            print("item.GetComponent<UIWeapon>().Type - " + item.GetComponent<UIWeapon>().Type + ", uiItem.GetComponent<UIWeapon>().Type - " + uiItem.GetComponent<UIWeapon>().Type);

            if (item.GetComponent<UIWeapon>().Type == uiItem.GetComponent<UIWeapon>().Type)
            {
                isNew = false;
                iTween.MoveTo(uiItem.gameObject, iTween.Hash("x", item.transform.localPosition.x, "y", item.transform.localPosition.y, "islocal", true, "time", 0.5f));
            }
        }
        if (isNew)
        {
            // The next slot uses the list count before the gift is added, which matches the Init
            // spacing.
            iTween.MoveTo(uiItem.gameObject, iTween.Hash("x", 20 + (uiList.Count * 130), "y", -70, "islocal", true, "time", 0.5f));
            uiList.Add(uiItem);
        }

        StartCoroutine(CompleteAdded(uiItem, isNew));
    }

    IEnumerator CompleteAdded(UIItem uiItem, bool isNew)
    {
        // The wait matches the 0.5 s move, so the merge happens once the gift arrives.
        yield return new WaitForSeconds(0.5f);
        if (!isNew)
        {
            int newVal = 0;
            foreach (Weapon weapon in DataStorage.Instance.SavedArmory.weapons)
            {
                if (weapon.Type == uiItem.GetComponent<UIWeapon>().Type)
                {
                    // The gift's Value is added to the saved count, and the new total is written
                    // to the matching row item.
                    weapon.NumOfItems += uiItem.Value;
                    newVal = weapon.NumOfItems;
                }
            }
            foreach (UIItem item in uiList)
            {
                if (item.GetComponent<UIWeapon>().Type == uiItem.GetComponent<UIWeapon>().Type)
                {
                    item.Value = newVal;
                }
            }
            Destroy(uiItem.gameObject);
        }
        else
        {
            uiItem.SetAsParent();
            uiItem.Throwable = false;
            uiItem.GetComponent<UIWeapon>().AddClickEvent();
            uiItem.name = uiItem.GetComponent<UIWeapon>().Type.ToString();
        }
    }
}
