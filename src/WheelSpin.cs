using UnityEngine;

public class WheelSpin : MonoBehaviour {

		public float speed = 50f;

		// Update is called once per frame
		void Update () {
				// Degrees per second about Z, independent of frame rate.
				transform.Rotate(0, 0,speed * Time.deltaTime);
		}
}
