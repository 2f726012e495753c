/*
 * Moves a fireball toward its target each frame and sets burning damage on enemies it touches.
 * Each enemy within the hit radius is set on fire once per fireball, tracked by instance id. A
 * separate point test against bulldozer-tagged colliders ends the fireball early. Damage scales
 * with the flamethrower's upgrade level, and OnHitEnemy is left empty because Update applies every
 * hit.
 */
using System.Collections.Generic;
using UnityEngine;

namespace GetOffMyLawn
{
	public class Fireball : Bullet
	{
		/// <summary>
		/// Instance ids of enemies already set on fire, so a fireball that stays inside an enemy's
		/// collider over many frames ignites it only once.
		/// </summary>
		private readonly List<int> _hitTargetsIds = new List<int>();

		void Update()
		{
			if (target.HasValue)
			{
				// At speed 20 and 60 frames per second it moves about 0.33 units per frame, and
				// MoveTowards stops exactly on the target.
				transform.position = Vector3.MoveTowards(transform.position, target.Value, Time.deltaTime * GetSpeed());
				Collider2D[] overlapedCollider2Ds = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);

				foreach (Collider2D collider in overlapedCollider2Ds)
				{
					var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
					if (enemy != null && !_hitTargetsIds.Contains(enemy.GetInstanceID()))
					{
						_hitTargetsIds.Add(enemy.GetInstanceID());
						enemy.SetOnFire(new DamageOverTime()
						{
							damage = GetDamage(),
							seconds = 2,
						
						}, this);
					}
				}
				if (transform.position == target)
				{
					// Destroy takes effect at the end of the frame, so the bulldozer check below
					// still runs in this frame.
					Dispose();
				}

				var hasCollidedWithBulldozerCoup = false;
				Collider2D[] column = Physics2D.OverlapPointAll(transform.position, mobsLayer);

				foreach (Collider2D c2D in column)
				{
					var enemy = c2D.transform.root.GetComponentInChildren<AbstractEnemy>();
					if (enemy != null)
					{
						if (c2D.tag == "BulldozerBody")
						{
							// This hit skips the id list, so a bulldozer body can be set on fire
							// here and in the radius check in the same frame.
							enemy.SetOnFire(new DamageOverTime()
							{
								damage = GetDamage(),
								seconds = 2,

							}, this);
						}
						if (c2D.tag == "BulldozerBody" || c2D.tag == "BulldozerCoup")
						{
							hasCollidedWithBulldozerCoup = true;
						}
						
					}
				}
				if (hasCollidedWithBulldozerCoup)
				{
					CancelInvoke("Dispose");
					Dispose();
				}
			}
		}
		
		public override float GetHitRadius()
		{
			return 0.5f;
		}

		public override float GetSpeed()
		{
			return 20;
		}

		public override void Dispose()
		{
			Destroy(gameObject);
		}

		public override int GetDamage()
		{
			// 50 base damage times the multiplier, so upgrade level 4 gives 50 × 1.75 = 87.5, cast
			// down to 87.
			return (int)(50 * GetDamageUpgradeMultiplier());
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
		}

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.FlameThrower.UpgradeLevel)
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
