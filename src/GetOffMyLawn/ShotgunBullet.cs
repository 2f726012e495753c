/*
 * Shotgun pellet whose hit radius, speed and damage come from fields set elsewhere. A fake pellet
 * flies at a random speed and deals no damage. Real pellets deal 50 × damageReductor_01 × the
 * shotgun upgrade multiplier.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class ShotgunBullet : Bullet
	{
		public override float GetHitRadius()
		{
			return 1f * radiusMultiplier;
		}

		public override float GetSpeed()
		{
			// Fake pellets get speed 100 ± 50, anywhere from 50 to 150.
			return 100 + (isFake ? Random.Range(-100f, 100f)/2 : 0);
		}

		public override int GetDamage()
		{
			// With damageReductor_01 at 0.5 and level 2: 50 × 0.5 × 1.25 = 31.25, cast down to 31.
			return (int) (50 * damageReductor_01 * GetDamageUpgradeMultiplier());
		}

		public override void Dispose()
		{
			gameObject.SetActive(false);
			// The pellet is moved back to spawnVector while inactive, so the next use starts from
			// there.
			transform.position = spawnVector;
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			if (isFake)
			{
				return;
			}
			if (enemy != null && enemy.gameObject != null)
			{
				enemy.Hit(ReduceDamage(enemy.gameObject), this);
			}
			
		}

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.Shotgun.UpgradeLevel)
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
