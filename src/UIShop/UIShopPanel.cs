/*
 * Shop page shown or hidden by moving it rather than deactivating it: showing sets local x to 0,
 * and hiding moves it to world x -10, keeping y and z.
 */
using UnityEngine;

namespace UIShop
{
    public class UIShopPanel : MonoBehaviour
    {
        public UIShopScroller parentRef;

        private float posX;

        public bool Active
        {
            get
            {
                // Active means local x rounds to 0; example: 0.4 rounds to 0 and reads active,
                // while 0.6 rounds to 1 and does not.
                if (Mathf.RoundToInt(transform.localPosition.x) == 0)
                {
                    return true;
                }
                return false;
            }
            set
            {
                if (value)
                {
                    transform.localPosition = new Vector3(0, transform.localPosition.y, transform.localPosition.z);    
                }
                else
                {
                    transform.position = new Vector3(-10,transform.position.y, transform.position.z);
                }
            }
        }

        protected void Show()
        {
            Active = true;
        }
    }
}
