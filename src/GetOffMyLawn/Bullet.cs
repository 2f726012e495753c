/*
 * Base for straight-flying projectiles that strike where they land. Once SetDestinationVector sets
 * a target, Update records travel-based radius and damage factors and then moves the bullet each
 * frame. On arrival it calls OnHitEnemy for every enemy within GetHitRadius, unless isFake is set.
 * Bulldozer colliders crossed on the way stop it early. ResolveHit clears the target, shows a hit
 * effect and calls the subclass's Dispose.
 */
using System;
using UnityEngine;

namespace GetOffMyLawn{
    public abstract class Bullet : MonoBehaviour{
		public LayerMask mobsLayer;
		
		protected Vector3? target;
		[HideInInspector]
		public Vector3 spawnVector;
		
		protected float radiusMultiplier;
		protected float damageReductor_01;
		[HideInInspector]
		public bool isFake = false;

        /// <summary>
        /// Set on the first Update after a target is assigned, so the travel factors are computed
        /// once per flight; ResolveHit clears it again.
        /// </summary>
        private bool initialized;
		
		public abstract float GetHitRadius();
        public abstract float GetSpeed();
        public abstract int GetDamage();
        public abstract void Dispose();
		public abstract void OnHitEnemy(AbstractEnemy enemy);
		
		void Update () {
            if (target != null)
            {
                if (!initialized)
                {
                    initialized = true;
                    InitShotgunBullet();
                }

				// MoveTowards returns the target itself once it is within one step, so the exact
				// equality check below is reached.
				transform.position = Vector3.MoveTowards (transform.position, target.Value, Time.deltaTime * GetSpeed ());
				//check for hits....
				if (transform.position == target.Value) {
					if(!isFake){
						var hits = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);
						foreach(var hit in hits){
							AbstractEnemy enemy = hit.transform.root.GetComponentInChildren<AbstractEnemy>();
							if(enemy != null && enemy.gameObject != null){
								OnHitEnemy(enemy);
							}
						}
					}
                    ResolveHit();
                    return;
                }
				
				
				// In flight only bulldozer colliders matter: a BulldozerBody is damaged unless the
				// bullet is fake, and either bulldozer tag ends the flight.
				var hitsPoint = Physics2D.OverlapPointAll(transform.position, mobsLayer);
				foreach(var hit in hitsPoint){
					AbstractEnemy enemy = hit.transform.root.GetComponentInChildren<AbstractEnemy>();
					if(enemy != null){
						if(hit.tag == "BulldozerBody" && !isFake){
							OnHitEnemy(enemy);
						}
						if(hit.tag == "BulldozerBody" || hit.tag == "BulldozerCoup"){
							ResolveHit();
							break;
						}
					}
				}
			}
		}
		
		public virtual void SetSpawnVector(Vector3 tgt){
			this.spawnVector = tgt;
		}
		
		public virtual void SetDestinationVector(Vector3 tgt){
			target = tgt;
			if (target.HasValue) {
				var direction = target.Value - transform.position;
				transform.rotation = Quaternion.Euler (0, 0, (float)(Mathf.Atan2 (direction.y, direction.x) * (180 / Math.PI)));
			}
        }

        void InitShotgunBullet()
        {
            float travelProgress = GetTravelProgress();
            // Progress goes through Utils.remap with input range 0 to 1, with output running from
            // 1 to 1.5 for the radius and from 1 to 0.3 for damage.
            radiusMultiplier = Utils.remap(travelProgress, 0, 1, 1f, 1.5f);
            damageReductor_01 = Utils.remap(travelProgress, 0, 1, 1f, 0.3f);
        }

        float GetTravelProgress()
        {
            Vector3 spawnPoint = Cam2D.Instance.MiddleRight;
            Vector3 current = transform.position;
            Vector3 target = this.target.Value;

            float animLength = (spawnPoint - current).magnitude;
            float actualLength = (target - current).magnitude;

            // Remaining distance divided by the distance from the camera's MiddleRight point; for
            // example, 3 units left after 6 covered gives 0.5.
            return actualLength / animLength;
        }
        
        /// <summary>
        /// Returns proportional damage depending on distance
        /// </summary>
        public int ReduceDamage(GameObject enemy){
			float minDistance = GetHitRadius();
			float actualDistance = Vector3.Distance(transform.position, enemy.transform.position);
			// Full damage within the hit radius, then proportionally less: radius 2 at distance 4
			// halves it. At distance 0 the ratio is infinite and Min caps it at 1.
			float mul = Math.Min(1, (minDistance / actualDistance));
			return (int)Math.Max(0, (this.GetDamage() * mul));
        }

        public void SetVisible(bool visibility)
        {
            gameObject.GetComponentInChildren<SpriteRenderer>().enabled = visibility;
        }
		
		public void ResolveHit(){
			target = null;
			initialized = false;

            // Shotgun bullets share one hit effect, which is switched off and on again to move and
            // restart it; other bullets take one from BulletHitManager.
            if (this is ShotgunBullet)
            {
                BulletHitManager.bulletsHit.SetActive(false);
                BulletHitManager.bulletsHit.transform.position = transform.position + new Vector3(0, 0, -10);
                BulletHitManager.bulletsHit.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
                BulletHitManager.bulletsHit.SetActive(true); 
            }
            else
            {
                var bulletHit = BulletHitManager.Instance.GetBulletHit();
                bulletHit.transform.position = transform.position + new Vector3(0, 0, -10);
                bulletHit.transform.rotation = Quaternion.Euler(0, 0, UnityEngine.Random.Range(0, 360));
                bulletHit.SetActive(true);   
            }	

            Dispose();
        }
    }
}
