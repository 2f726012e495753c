/*
 * Listens for explosive-throw events and, for timed bombs only, creates one a unit above the
 * chosen point and sends it down onto that point. Each throw takes one from the saved armory and
 * updates the UI circle by -1.
 */
using UnityEngine;


namespace GetOffMyLawn
{
	public class TimedBombManager : MonoBehaviour {
		public TimedBomb timedbombPrefab;

		EventDispatcher.ThrowExplosive onThrowExplosive;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowExplosive += onThrowExplosive = delegate (Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.TimedBomb)
				{
					ThrowTimedBomb(at);
				}
			};
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowExplosive -= onThrowExplosive;
		}

		public void ThrowTimedBomb(Vector3 at)
		{
			TimedBomb timedbomb = Instantiate(timedbombPrefab) as TimedBomb;

			// The bomb's Start reads this position as its flight start.
			timedbomb.transform.position = at + new Vector3(0, 1, 0);
			
			timedbomb.SetDestinationVector(at);
			
			DataStorage.Instance.SavedArmory.TimedBomb.NumOfItems--;
		
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(TimedBombManager).ToString(), -1);
		}
	}
}
