/*
 * Turns a thrown stunner into a placed one: HandleOnThrowDefence passes only stunner throws to
 * PlaceStunner, which spawns the prefab at the point, takes one from the saved armory and sends -1
 * to the UI circle.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Places a stunner on the dispatched point and takes one stunner from the armory.
	/// </summary>
	public sealed class StunnerManager : MonoBehaviour
	{
		public Stunner stunnerPrefab;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowDefence += HandleOnThrowDefence;
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowDefence -= HandleOnThrowDefence;
		}

		void HandleOnThrowDefence(Defence.Types what, Vector3 at)
		{
			if (what == Defence.Types.Stunner)
			{
				PlaceStunner(at);
			}
		}

		public void PlaceStunner(Vector3 at)
		{
			Stunner stunner = Instantiate(stunnerPrefab) as Stunner;
			stunner.transform.position = at;

			DataStorage.Instance.SavedArmory.Stunner.NumOfItems--;

			// The UI circle is keyed by the full type name, GetOffMyLawn.StunnerManager.
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(StunnerManager).ToString(), -1);
		}
	}
}
