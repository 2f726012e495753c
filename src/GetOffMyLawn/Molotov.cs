/*
 * Sets the molotov's values for the throwable base: slow flight and a 2.5-unit radius. Each enemy
 * hit is set burning for 4 seconds at 100 damage scaled by the molotov upgrade level. On landing
 * it spawns a splash effect.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class Molotov : ThrowableBulletScript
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
			return 1.2f;
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			enemy.SetOnFire(new DamageOverTime()
			{
				damage = (int) (100*GetDamageUpgradeMultiplier()),
				seconds = 4
			}, this);
		}

		public override void OnLand()
		{
			// The splash is placed 5 units lower on the z axis than the bottle.
			var pos = transform.position + new Vector3(0, 0, -5);
			GameObject explosion = Instantiate(Resources.Load("Ingame/Throwable/Effects/MolotovSplash", typeof(GameObject)), pos, Quaternion.identity) as GameObject;
		}

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.Molotov.UpgradeLevel)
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
