/*
 * Pooled rifle bullet: it flies fast and has a small hit radius. It deals 25 damage scaled by the
 * M4A1 upgrade level, passed through the base class's ReduceDamage for the enemy it hits.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class M4A1Bullet : Bullet
	{
		public override float GetHitRadius()
		{
			return .5f;
		}

		public override float GetSpeed()
		{
			return 90;
		}

		public override void Dispose()
		{
			// It is only deactivated, not destroyed, so the manager's pool can hand the object out
			// again.
			gameObject.SetActive(false);
		}

		public override int GetDamage()
		{
			return (int)(25 * GetDamageUpgradeMultiplier());
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			enemy.Hit(ReduceDamage(enemy.gameObject), this);
			// Disposing right after the hit means each bullet damages at most one enemy.
			Dispose();
		}

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.M4A1.UpgradeLevel)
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
