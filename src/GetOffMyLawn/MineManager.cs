/*
 * Listens for explosive-throw events and, for mines only, creates a mine one unit above the chosen
 * point and sends it down onto that point. Each throw takes one mine from the saved armory and
 * updates the UI circle by -1.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public sealed class MineManager : MonoBehaviour
	{
		public Mine minePrefab;

		EventDispatcher.ThrowExplosive onThrowExplosive;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowExplosive += onThrowExplosive = delegate (Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.Mine)
				{

					ThrowMine(at);

				}
			};
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowExplosive -= onThrowExplosive;
		}

	
		public void ThrowMine(Vector3 at)
		{
			Mine mine = Instantiate(minePrefab) as Mine;
	
			// The position is set before the mine's Start runs, which records it as the flight
			// start.
			mine.transform.position = at + new Vector3(0, 1, 0);
			
			mine.SetDestinationVector(at);
			
			DataStorage.Instance.SavedArmory.Mine.NumOfItems--;
		
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(MineManager).ToString(), -1);
		}
	}
}
