/*
 * Moves this sprite to the camera's top-left point, keeping its own depth, and scales it
 * vertically to fill the camera height.
 */
using UnityEngine;

namespace BonusLevel1 {
	public class CurtainLeft : MonoBehaviour {
		void Start () {
			transform.position = new Vector3(
				Cam2D.Instance.TopLeft.x,
				Cam2D.Instance.TopLeft.y,
				transform.position.z);
	
			transform.localScale = new Vector3(
				1.0f,
				Cam2D.Instance.Height / GetComponent<SpriteRenderer>().bounds.size.y,
				1.0f);
		}
	}
}
