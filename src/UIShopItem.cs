/*
 * Shop gift item: setting Type activates each child whose name contains both "s_" and the type
 * name, hides the other "s_" children, and stores the last match's name in imgName; other children
 * are untouched. GetItemType returns the type name, and touch release does nothing.
 */
using UnityEngine;

public class UIShopItem : UIItem
{
    private ShopItem.Types _type;
    public ShopItem.Types Type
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
                if (t.name.Contains("s_"))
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

    protected override string GetItemType()
    {
        return _type.ToString();
    }
}
