/*
 * Base for equippable guns. Use marks the gun equipped and starts the coroutine returned by
 * GetGunLogic. Holster clears the flag and stops every coroutine on this component. ShouldShoot
 * allows firing only on a tap, with Bobba neither stunned nor fighting, inside the active zone.
 */
using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{

    public abstract class GunManager : MonoBehaviour
    {

        public GameObject bulletSpawnPoint;

        public bool IsEquipped { get; private set; }

        protected bool isReloading;
        protected bool isShooting;
        protected bool isIdle;

        protected virtual void Awake()
        {
            if (!bulletSpawnPoint)
            {
                Debug.LogError("Set bullet spawn for " + gameObject.name);
            }
        }

        public virtual void Use()
        {
            IsEquipped = true;

            // GetGunLogic is called twice, so the null check and the started coroutine use
            // separate enumerators.
            if (GetGunLogic() != null)
            {
                StartCoroutine(GetGunLogic());
            }
        }

        public abstract IEnumerator GetGunLogic();

        public virtual void Holster()
        {
            IsEquipped = false;

            if (GetGunLogic() != null)
            {
                StopAllCoroutines();
            }
        }

        public bool ShouldShoot()
        {
            return GameManager.Instance.IsTap &&
                 !Bobba.Instance.IsStunned() &&
                 !Bobba.Instance.IsFighting() &&
                 Utils.InActiveZone();
        }
    }
}
