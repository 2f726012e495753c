/*
 * Moves this object to the camera's top-center point, keeping its own depth.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class CurtainTop : MonoBehaviour {
		void Start () {
			transform.position = new Vector3(
				Cam2D.Instance.TopCenter.x,
				Cam2D.Instance.TopCenter.y,
				transform.position.z);
		}			
	}
}
