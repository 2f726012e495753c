/*
 * One explosive item in a tray. Setting Type shows the child whose name contains both "e_" and the
 * type name, hides the other "e_" children, and records the shown name in imgName. On touch-up it
 * reloads its count from the saved armory and raises a throw-explosive event at the touch point.
 */
using UnityEngine;
using GetOffMyLawn;

public class UIExplosive : UIItem {

    Explosive.Types _type;

    public Explosive.Types Type
    {
        get{ return _type; }
        set
        {
            _type = value;

            //find child with the name
            foreach (Transform child in transform)
            {
                if (child.name.Contains ("e_")) {
                    if (child.name.Contains (Type.ToString ())) {
                        child.gameObject.SetActive (true);
                        imgName = child.name;
                    } else {
                        child.gameObject.SetActive (false);
                    }
                }
            }
        }
    }

    protected override void TouchUp (Vector3 touchPoint)
    {
        if (GetInstanceID () == newItem.GetInstanceID ()) {
            return;
        }

        foreach (var item in DataStorage.Instance.SavedArmory.explosives) {
            if (item.Type == Type) {
                // Reloads the count shown in this tray item from the saved armory entry of the
                // same type.
                Value = item.NumOfItems;
            }
        }

        EventDispatcher.GetInstance ().TriggerThrowExplosive (Type, touchPoint);
    }

    protected override string GetItemType ()
    {
        return _type.ToString ();
    }
}
