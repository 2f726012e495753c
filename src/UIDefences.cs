/*
 * Builds and maintains the defence tray. Init adds one throwable item for each unlocked non-dog
 * defence. It shows and initialises the dog bar only when the dog is unlocked. A defence gift
 * flies to one of three places: an existing slot for its type, a free ±200 slot for a new type, or
 * the dog bar for a dog gift. After half a second ICompleteAdded merges the gift into the saved
 * armory, adopts it as a tray item, or destroys it if it was a dog.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using GetOffMyLawn;

public class UIDefences : UIContainer 
{
    public UIDog dogRef;

    #region Initialization

    public void Init()
    {
        int i = 0;
        uiList = new List<UIItem> ();
        //init weapons
        foreach (Defence item in DataStorage.Instance.SavedArmory.defences) {
            if (item.IsUnlocked && item.Type != Defence.Types.Dog) {
                UIItem uiItem = Instantiate(itemPrefab) as UIItem;
                uiItem.transform.parent = this.transform;
                uiItem.transform.localScale = Vector3.one;
                uiItem.ShowDescription = !item.WasShowed;
                // i counts only placed items, so two unlocked non-dog defences land at x = -200
                // and x = 200.
                uiItem.GetComponent<RectTransform>().localPosition = new Vector2(-200 + i*400, -70);
                uiItem.GetComponent<UIDefence>().Type = item.Type;
                uiItem.name = item.Type.ToString();
                uiItem.SetAsParent();
                uiItem.Throwable = true;
                uiItem.Value = item.NumOfItems;
                uiList.Add(uiItem);
                i++;
            }

			//init Dog
			if (item.Type == Defence.Types.Dog) {
				bool isUnlocked = item.IsUnlocked;
				dogRef.Active = isUnlocked;
				if (isUnlocked) {
					dogRef.Init ();
				}
			}
		}


    }

    #endregion 

    protected override void HandleOnNewGiftAdded (UIItem uiItem)
    {
        //if it is not weapon it return
        if (uiItem.GetComponent<UIDefence> () == null) {
            return;
        }

        //default settings
        float x = 0;
        float y = -70;

        bool findItem = true;
        uiItem.transform.localScale = Vector3.one;
        uiItem.transform.parent = this.transform;

        //if it is the same type, increase its value and destriy new one
        foreach (UIItem item in uiList) {
            // A matching type turns the gift into a merge and sends it to that item's x.
            if (item.GetComponent<UIDefence> ().Type == uiItem.GetComponent<UIDefence> ().Type) {
                findItem = false;
                x = item.transform.localPosition.x;
            }
        }

        //if this item is newand not in container yet, add it
        if (findItem) {
            //search a place for it
            foreach (UIItem item in uiList) {
                // Each pass overwrites x, so only the last item in the list decides. If it sits
                // left of zero the gift goes to 200, otherwise to -200, and with an empty list x
                // stays 0.
                if (item.transform.localPosition.x < 0) {
                    x = 200;
                } else {
                    x = -200;
                }
            }

            uiList.Add (uiItem);
        }

		//if it is the Dog target, hide target and wait for the container to be initalised
		if (uiItem.GetComponent<UIDefence> ().Type == Defence.Types.Dog) {
			// A dog gift is never kept in the list. It flies to the dog bar's position, and the
			// bar's Init runs 0.5 s later.
			findItem = false;
			uiList.Remove (uiItem);
			dogRef.Active = true; 
			uiItem.transform.parent = dogRef.transform.parent;
			x = dogRef.transform.localPosition.x;
			y = dogRef.transform.localPosition.y;
			StartCoroutine (IInitDogBar());
		}

		//move it to the position and complete among itself other items
		iTween.MoveTo (uiItem.gameObject, iTween.Hash (
			"x", x,
			"y", y,
			"islocal", true,
			"time", 0.5f));

		StartCoroutine (ICompleteAdded (uiItem, findItem));        
    }

    IEnumerator ICompleteAdded(UIItem uiItem, bool isNew)
    {
        // The wait equals the 0.5 s move tween, so merging or adoption happens once the gift has
        // arrived.
        yield return new WaitForSeconds (0.5f);

		if (uiItem.GetComponent<UIDefence> ().Type == Defence.Types.Dog) {
			Destroy (uiItem.gameObject);
		}
		else
		if (!isNew) {
            int newVal = 0;
            foreach (Defence item in DataStorage.Instance.SavedArmory.defences) {
                if (item.Type == uiItem.GetComponent<UIDefence> ().Type) {
                    // The saved count grows by the gift's displayed value, and every tray item of
                    // that type then shows the new total.
                    item.NumOfItems += uiItem.Value;
                    newVal = item.NumOfItems;
                }
            }

            foreach (UIItem item in uiList) {
                if (item.GetComponent<UIDefence> ().Type == uiItem.GetComponent<UIDefence> ().Type) {
                    item.Value = newVal;
                }
            }

            Destroy (uiItem.gameObject);
        } else {
            uiItem.SetAsParent ();
            uiItem.Throwable = true;
            uiItem.name = uiItem.GetComponent<UIDefence> ().Type.ToString ();
        }
    }

	IEnumerator IInitDogBar()
	{
		yield return new WaitForSeconds (0.5f);
		dogRef.Init ();		
	}

}
