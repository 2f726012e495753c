/*
 * A click on scenery counts as a miss in TargetManager. While play runs, objects whose names lack
 * "bg" also wobble.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class NonTarget : MonoBehaviour {
	
		public TargetManager rootRef;

		private void OnMouseDown () {
			if (name.Contains("bg") == false ) {
				if (DataManager.Instance.Stop == false) {
					iTween.PunchRotation(gameObject, iTween.Hash("x", 30, "time", 0.5f));
				}
			}

			rootRef.HitNonTarget();
		}
	}
}
