/*
 * A mob whose stats live in a public field that SetStats replaces and GetStats returns.
 */
namespace GetOffMyLawn
{
    public class Cableguy : AbstractMob
    {        
		public Stats stats;

	    protected override Stats GetStats()
		{
			return stats;
		}

		protected override void SetStats( Stats stats )
		{
			this.stats = stats;
		}
    }

}
