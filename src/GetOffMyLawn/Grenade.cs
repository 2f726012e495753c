/*
 * Sets the grenade's values for the shared throwable base: slow flight, a 2.5-unit blast radius
 * and 200 damage per enemy, scaled by the grenade upgrade level. On landing it spawns an explosion
 * effect loaded by path from Resources.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class Grenade : ThrowableBulletScript
	{
		public override bool CanBeInterceptedByBossCollider()
		{
			return true;
		}
		
		public override float GetHitRadius()
		{
			return 2.5f;
		}

		public override float GetSpeed()
		{
			return 1.5f;
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			// At upgrade level 3 each enemy takes 200 × 1.5 = 300.
			enemy.Hit((int)(200 * GetDamageUpgradeMultiplier()), this);
		}

		public override void OnLand()
		{
			GameObject explosion = Instantiate(Resources.Load("Ingame/Throwable/Effects/GrenadeExplosion", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
		}

		private static float GetDamageUpgradeMultiplier()
		{
			// Levels 1 to 5 map to 1 through 2 in steps of 0.25. Any other value, including 0,
			// falls back to 1.
			switch (DataStorage.Instance.SavedArmory.Grenade.UpgradeLevel)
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
