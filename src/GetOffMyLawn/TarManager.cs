/*
 * Handles thrown tar: HandleOnThrowDefence is subscribed in Start and removed in OnDestroy, and it
 * forwards only tar throws to PlaceTar, which spawns a puddle at the point, uses one tar from the
 * saved armory and sends -1 to the UI circle.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Spreads tar on the dispatched point and takes one tar from the armory.
	/// </summary>
	public sealed class TarManager : MonoBehaviour
	{
		public TarPuddle tarPrefab;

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
			if (what == Defence.Types.Tar)
			{
				PlaceTar(at);
			}
		}

		public void PlaceTar(Vector3 at)
		{
			TarPuddle tar = Instantiate(tarPrefab) as TarPuddle;
			tar.transform.position = at;

			DataStorage.Instance.SavedArmory.Tar.NumOfItems--;

			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(TarManager).ToString(), -1);
		}
	}
}
