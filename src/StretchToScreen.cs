using UnityEngine;

/// <summary>
/// Script to stretch the background image to stretch for fullscreen background
/// </summary>
public class StretchToScreen : MonoBehaviour {


	void Start () {
		transform.position = Cam2D.Instance.transform.position;
		transform.SetPositionZ (1);
		// Camera size over sprite size; for example, a width of 20 over 10 gives scale 2.
		transform.localScale = new Vector3 
			(Cam2D.Instance.Width / renderer.bounds.size.x, Cam2D.Instance.Height / renderer.bounds.size.y, 1);
	}
}
