/*
 * A mob that only stores and returns its Stats; all of its behaviour comes from AbstractMob.
 */
namespace GetOffMyLawn
{
	public class Scoutgirl : AbstractMob
	{
		public Stats stats;
	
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
