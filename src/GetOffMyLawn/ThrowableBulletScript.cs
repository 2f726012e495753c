/*
 * Moves a thrown projectile along a spinning cubic Bezier arc, from its Start position to the
 * point given to SetDestinationVector. distanceTraveled is the curve parameter, so every throw
 * lasts 1 / GetSpeed seconds whatever its length. On landing, OnLand runs, OnHitEnemy is called
 * for each enemy within GetHitRadius, and the object is destroyed. Subclasses that allow
 * interception stop early on bulldozer colliders.
 */
using UnityEngine;

namespace GetOffMyLawn{ 
	public abstract class ThrowableBulletScript : MonoBehaviour {
		protected Vector3 P1;
		protected Vector3? P4;
		protected Vector3 P2, P3;

		protected float distanceTraveled = 0.0f;

		protected float vectorMagnitude = 0.0f;

		public LayerMask mobsLayer;
		
		protected float angle = 0;

		protected void Start(){
			P1 = transform.position;
		}

		public abstract bool CanBeInterceptedByBossCollider();
		public abstract float GetHitRadius();
		public abstract float GetSpeed();

		public abstract void OnHitEnemy(AbstractEnemy enemy);
		public abstract void OnLand();

		void Update()
		{
			if (P4.HasValue)
			{
				distanceTraveled += Time.deltaTime * GetSpeed();
				angle += Time.deltaTime * 1000;
				transform.position = Utils.GetCubicBezierPoint(P1, P2, P3, P4.Value, distanceTraveled);
				transform.rotation = Quaternion.Euler (new Vector3 (0, 0, angle));
				if (distanceTraveled >= 1.0f)
				{
					OnLand ();
					// Clearing P4 stops further movement before the destroy takes effect at the
					// end of the frame.
					P4 = null;
					var hits = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);
					foreach(var hit in hits){
						AbstractEnemy enemy = hit.transform.root.GetComponentInChildren<AbstractEnemy>();
						if(enemy != null){
							OnHitEnemy(enemy);
						}
					}
					Destroy(gameObject);
				}else if(CanBeInterceptedByBossCollider()){
					bool shouldResolveHit = false;
					var hitsPoint = Physics2D.OverlapPointAll(transform.position, mobsLayer);
					foreach(var hit in hitsPoint){
						if(hit.tag == "BulldozerBody" || hit.tag == "BulldozerCoup"){
							AbstractEnemy enemy = hit.transform.root.GetComponentInChildren<AbstractEnemy>();
							if(enemy != null){
								if(hit.tag == "BulldozerBody"){
									OnHitEnemy(enemy);
								}
								shouldResolveHit = true;
							}
						}
					}
					if(shouldResolveHit){
						OnLand ();
						P4 = null;
						Destroy(gameObject);
					}
				}
			}
		}

		public void SetDestinationVector(Vector3 tgt){
			P4 = tgt;
			vectorMagnitude = (transform.position - tgt).magnitude;
			// The control points lift the arc: from (0, 0) to (6, 0) the length is 6, giving P2 =
			// (2, 4) and P3 = (6, 1.5), both at z 0.
			P2 = new Vector3 (transform.position.x + vectorMagnitude / 3, transform.position.y + (vectorMagnitude / 1.5f));
			P3 = new Vector3 (tgt.x, tgt.y + vectorMagnitude / 4);
		}
	}
}
