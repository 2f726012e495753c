using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Spawns grenades from this object's position when a grenade throw is dispatched.
	/// </summary>
	public class GrenadeManager : MonoBehaviour {
		public Grenade grenadePrefab;

		void Start()
		{
			// The anonymous handler is never removed, so it lives as long as the dispatcher; once this
			// manager is destroyed with its level, it throws nothing.
			EventDispatcher.GetInstance().OnThrowExplosive += delegate(Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.Grenade && this)
				{
					ThrowGrenade(at);
				}
			};
		}

		public void ThrowGrenade(Vector3 at)
		{
			Grenade grenade = Instantiate(grenadePrefab, gameObject.transform.position, Quaternion.identity) as Grenade;
			grenade.SetDestinationVector(at);
			// Ammo and the UI circle both drop by one per throw.
			DataStorage.Instance.SavedArmory.Grenade.NumOfItems--;
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(GrenadeManager).ToString(), -1);
		}
	}
}
