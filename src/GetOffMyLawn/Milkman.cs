/*
 * A mob that, on its first death only, launches the MilkJugTrajectory child from its position
 * before the shared death handling runs.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class Milkman : AbstractMob
	{
		public Stats stats;

		protected override Stats GetStats()
		{
			return stats;
		}
	
		protected override void SetStats(Stats s)
		{
			stats = s;
		}

		public override void Die()
		{
			if (!isAlive) return;
			GetComponentInChildren<MilkJugTrajectory>().Launch(transform.position);
			base.Die();
		}
	}
}
