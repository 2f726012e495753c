using UnityEngine;

/// <summary>
/// Sits on the main camera (orthographic) and places it so the view's bottom-left corner is the
/// world origin: the view spans x 0..Width and y 0..Height. The edge points are at z 0.
/// </summary>
public class Cam2D : MonoBehaviour
{
	public static Cam2D Instance;

	private Camera _camera;

	void Awake()
	{
		Instance = this;
		_camera = GetComponent<Camera>();
		transform.position = new Vector3(Width / 2f, Height / 2f, transform.position.z);
	}

	/// <summary>
	/// View height in world units: twice the orthographic size.
	/// </summary>
	public float Height
	{
		get { return _camera.orthographicSize * 2f; }
	}

	/// <summary>
	/// View width in world units: the height times the screen's aspect.
	/// </summary>
	public float Width
	{
		get { return Height * Screen.width / Screen.height; }
	}

	public Vector3 TopLeft { get { return new Vector3(0f, Height, 0f); } }
	public Vector3 TopCenter { get { return new Vector3(Width / 2f, Height, 0f); } }
	public Vector3 TopRight { get { return new Vector3(Width, Height, 0f); } }
	public Vector3 MiddleLeft { get { return new Vector3(0f, Height / 2f, 0f); } }
	public Vector3 MiddleRight { get { return new Vector3(Width, Height / 2f, 0f); } }
}
