/*
 * Listens for explosive-throw events and, for poison barrels only, places a barrel directly on the
 * chosen point with no flight. It takes one from the saved armory and updates the UI circle by -1.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class PoisonBarrelManager : MonoBehaviour
	{
		public PoisonBarrel PoisonBarrelPrefab;

		EventDispatcher.ThrowExplosive onThrowExplosive;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowExplosive += onThrowExplosive = delegate (Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.PoisonBarrel)
				{
					ThrowPoisonBarrel(at);
				}
			};
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowExplosive -= onThrowExplosive;
		}
		
		public void ThrowPoisonBarrel(Vector3 at)
		{
			var poisonBarrel = Instantiate(PoisonBarrelPrefab) as PoisonBarrel; ;
			// Set right after Instantiate, so the barrel's timer starts at this spot.
			poisonBarrel.transform.position = at;
			
			DataStorage.Instance.SavedArmory.PoisonBarrel.NumOfItems--;

			// The key uses the enum name, unlike the other managers.
			EventDispatcher.GetInstance().TriggerUpdateUICircle(Explosive.Types.PoisonBarrel.ToString(), -1);
		}
	}
}
