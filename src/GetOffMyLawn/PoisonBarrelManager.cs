using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Places poison barrels on the dispatched point.
	/// </summary>
	public class PoisonBarrelManager : MonoBehaviour
	{
		public PoisonBarrel PoisonBarrelPrefab;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowExplosive += delegate (Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.PoisonBarrel)
				{
					ThrowPoisonBarrel(at);
				}
			};
		}
		
		public void ThrowPoisonBarrel(Vector3 at)
		{
			var poisonBarrel = Instantiate(PoisonBarrelPrefab) as PoisonBarrel; ;
			poisonBarrel.transform.position = at;
			
			// Only the UI circle is updated here; no stored count is reduced, and the key uses the
			// enum name, unlike the other managers.
			EventDispatcher.GetInstance().TriggerUpdateUICircle(Explosive.Types.PoisonBarrel.ToString(), -1);
		}
	}
}
