/*
 * CompleteAnim deactivates the parent object, which hides it and all its children.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class FailClick : MonoBehaviour {
		public void CompleteAnim () {
			gameObject.transform.parent.gameObject.SetActive(false);
		}
	}
}
