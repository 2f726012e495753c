/*
 * Passes a click on the dog's collider to that TargetDog's Hit.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class TargetDogCollider : MonoBehaviour {
	
		public TargetDog parentRef;
	
		private void OnMouseDown () {
			parentRef.Hit();
		}
	}
}
