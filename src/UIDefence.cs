/*
 * One defence item in a tray. Setting Type shows the child whose name contains both "d_" and the
 * type name, hides the other "d_" children, and stores the shown child's name in imgName. On
 * touch-up it reloads its count from the saved armory and raises a throw-defence event at the
 * touch point.
 */
using UnityEngine;
using GetOffMyLawn;

public class UIDefence : UIItem {

    Defence.Types _type;

    public Defence.Types Type
    {
        get{ return _type; }
        set
        {
            _type = value;

            //find child with the name
            foreach (Transform child in transform)
            {
                if (child.name.Contains ("d_")) {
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

        foreach (var item in DataStorage.Instance.SavedArmory.defences) {
            if (item.Type == Type) {
                // The displayed count is reloaded from the saved armory entry of this type, so the
                // tray text follows the stored count.
                Value = item.NumOfItems;
            }
        }

        EventDispatcher.GetInstance ().TriggerThrowDefence (Type, touchPoint);
    }

    protected override string GetItemType ()
    {
        return _type.ToString ();
    }
}
