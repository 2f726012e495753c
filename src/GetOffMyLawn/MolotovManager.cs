/*
 * Listens for explosive-throw events and, for molotovs only, throws one from this object's
 * position toward the chosen point. Each throw takes one from the saved armory and updates the UI
 * circle by -1.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class MolotovManager : MonoBehaviour {
		public Molotov molotovPrefab;

		EventDispatcher.ThrowExplosive onThrowExplosive;

		void Start()
		{
			EventDispatcher.GetInstance().OnThrowExplosive += onThrowExplosive = delegate(Explosive.Types what, Vector3 at)
			{
				if (what == Explosive.Types.Molotov)
				{
					ThrowMolotov(at);
				}
			};
		}

		void OnDestroy()
		{
			EventDispatcher.GetInstance().OnThrowExplosive -= onThrowExplosive;
		}

		public void ThrowMolotov(Vector3 at)
		{
			Molotov molotov = Instantiate(molotovPrefab, gameObject.transform.position, Quaternion.identity) as Molotov;
			molotov.SetDestinationVector(at);
			DataStorage.Instance.SavedArmory.Molotov.NumOfItems--;
			EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(MolotovManager).ToString(), -1);
		}
	}
}
