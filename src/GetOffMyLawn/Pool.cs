using System.Collections.Generic;
using UnityEngine;

namespace GetOffMyLawn
{
    /// <summary>
    /// Object pool: returns the first inactive instance and the caller must activate it; it grows
    /// when all are busy, so Pull never returns null here.
    /// </summary>
    public class Pool : MonoBehaviour
    {
        public GameObject prefab;
        public int initialSize = 5;

        List<GameObject> pool = new List<GameObject>();
        bool willGrow = true;

        void Start()
        {
            for (int i = 0; i < initialSize; i++)
            {
                CreateNew();
            }
        }

        private GameObject CreateNew()
        {
            // New objects start inactive under the pool so Pull can hand them out.
            GameObject obj = Instantiate(prefab) as GameObject;
            obj.SetActive(false);
            obj.transform.parent = this.transform;
            pool.Add(obj);
            return obj;
        }

        // Search for objects in the pool that are idle, if none is found and previously set to grow, 
        // create a new one
        public GameObject Pull()
        {
            foreach(GameObject item in pool)
            {
                if (!item.activeInHierarchy)
                {
                    return item;
                }
            }

            if (willGrow)
            {
                return CreateNew();
            }

            return null;
        }
    }
}
