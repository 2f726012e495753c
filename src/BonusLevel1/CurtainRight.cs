/*
 * Moves this sprite to the camera's top-right point, keeping its own depth, and scales it
 * vertically to fill the camera height.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class CurtainRight : MonoBehaviour {
		void Start () {
			transform.position = new Vector3(
				Cam2D.Instance.TopRight.x,
				Cam2D.Instance.TopRight.y,
				transform.position.z);
	
			transform.localScale = new Vector3(
				1.0f,
				Cam2D.Instance.Height / GetComponent<SpriteRenderer>().bounds.size.y,
				1.0f);
		}
	}
}
