/*
 * Defines Stats, a plain pair of life and speed, and Grandma, a mob that adds itself to the static
 * OnScene count in Start. AbstractMob lowers the count when a Grandma dies or reaches Bobba.
 */
using UnityEngine;


namespace GetOffMyLawn
{
	public class Stats
	{
		public float Life;
		public float Speed;
	
		public override string ToString ()
		{
			return string.Format ("[Stats: life:{0} speed:{1}]",Life,Speed);
		}
	}

	public class Grandma : AbstractMob
	{
		public static int OnScene = 0;
		public Stats stats;

		protected override void Start ()
		{
			base.Start();
			OnScene++;
		}
		
		protected override Stats GetStats()
		{
			return stats;
		}
	
		protected override void SetStats(Stats stats)
		{
			this.stats = stats;
		}
	}
}
