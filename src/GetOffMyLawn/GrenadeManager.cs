/*
 * Listens on the shared dispatcher for explosive-throw events and, for grenades only, spawns a
 * grenade at this object's position aimed at the given point. Each throw takes one grenade from
 * the saved armory and sends -1 to the UI circle keyed by this class name.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class GrenadeManager : MonoBehaviour {
		public Grenade grenadePrefab;

		EventDispatcher.ThrowExplosive onThrowExplosive;

		void Start()
		{
			// The handler is kept so that OnDestroy can remove it from the long-lived dispatcher.
			EventDispatcher.GetInstance().OnThrowExplosive += onThrowExplosive = delegate(Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.Grenade)
				{
					ThrowGrenade(at);
				}
			};
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowExplosive -= onThrowExplosive;
		}

		public void ThrowGrenade(Vector3 at)
		{
			// The grenade starts from the manager's own position and flies to the point given in
			// the event.
			Grenade grenade = Instantiate(grenadePrefab, gameObject.transform.position, Quaternion.identity) as Grenade;
			grenade.SetDestinationVector(at);
			DataStorage.Instance.SavedArmory.Grenade.NumOfItems--;
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(GrenadeManager).ToString(), -1);
		}
	}
}
