/*
 * A thrown mine that lerps from its start point to the target, then waits armed. When a collider
 * on the feet layer comes within 0.3 units, it detonates 0.7 seconds later. The detonation hits
 * every enemy within the hit radius for 100 damage scaled by the mine upgrade level, spawns the
 * explosion effect and destroys the mine.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class Mine : ThrowableBulletScript
	{
		private bool isPlaced;
		private bool isTriggered;

		private void Start()
		{
			// Start runs after the manager has set the spawn position, so the flight begins there.
			P1 = transform.position;
		}

		private void Update()
		{
			if (P4.HasValue)
			{
				// distanceTraveled is a 0-to-1 fraction of the path. At speed 15 the flight takes
				// about 1/15 of a second.
				distanceTraveled += Time.deltaTime*GetSpeed();
				transform.position = Vector3.Lerp(P1, P4.Value, distanceTraveled);

				if (distanceTraveled >= 1)
				{
					OnLand();
					isPlaced = true;
					// Clearing P4 ends the flight branch, so later frames run the armed check
					// instead.
					P4 = null;
				}

			}

			else if (isPlaced && !isTriggered)
			{
				Collider2D[] overlapedCollider2Ds = Physics2D.OverlapCircleAll(transform.position, 0.3f, feetLayer);

				foreach (Collider2D collider in overlapedCollider2Ds)
				{
					// isTriggered makes the first overlapping collider schedule a single
					// detonation; later frames skip the check.
					isTriggered = true;
					Invoke("Detonate", 0.7f);
					break;
				}
			}
		}

		public LayerMask feetLayer;

		private void Detonate()
		{
			Collider2D[] colliders;
			colliders = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);

			foreach (Collider2D collider in colliders)
			{
				var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
				if (enemy != null)
				{
					OnHitEnemy(enemy);
				}

			}

			GameObject explosion = Instantiate(Resources.Load("Ingame/Throwable/Effects/GrenadeExplosion", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;

			Destroy(gameObject);
		}

		public override float GetHitRadius()
		{
			return 0.3f;
		}

		public override float GetSpeed()
		{
			return 15f;
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			// At upgrade level 2 each enemy takes 100 × 1.25 = 125.
			enemy.Hit((int) (100*GetDamageUpgradeMultiplier()), this);
		}

		public override void OnLand()
		{

		}

		public override bool CanBeInterceptedByBossCollider()
		{
			return false;
		}

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.Mine.UpgradeLevel)
			{
				case 1: return 1;
				case 2: return 1.25f;
				case 3: return 1.5f;
				case 4: return 1.75f;
				case 5: return 2;
				default: return 1;
			}
		}
	}
}
