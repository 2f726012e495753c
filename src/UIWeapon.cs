/*
 * Weapon item: setting Type shows the "w_" children whose names contain the weapon type, hides the
 * other "w_" children and records the last match in imgName. AddClickEvent wires the Button so a
 * click raises the change-weapon event with this item. Each call adds another listener, so two
 * calls raise the event twice per click. Touch release does nothing.
 */
using UnityEngine;
using Zalmera;
using UnityEngine.Events;
using UnityEngine.UI;
using GetOffMyLawn;

public class UIWeapon : UIItem
{
    private Weapon.Types _type;
    public Weapon.Types Type
    {
        get
        {
            return _type;
        }
        set
        {
            _type = value;
            foreach (Transform t in transform)
            {
                if (t.name.Contains("w_"))
                {
                    if (t.name.Contains(Type.ToString()))
                    {
                        t.gameObject.SetActive(true);
                        imgName = t.name;
                    }
                    else
                    {
                        t.gameObject.SetActive(false);
                    }
                }
            }
        }    
    }

    protected override void TouchUp(Vector3 touchPoint)
    {
    }

    public void AddClickEvent()
    {
        GetComponent<Button>().onClick.AddListener(() => WeaponClicked());
    }

    private void WeaponClicked()
    {
        EventDispatcher.GetInstance().TriggerChangeWeapon(this);
    }

    protected override string GetItemType()
    {
        return _type.ToString();
    }
}
