/*
 * Flies a thrown milk jug along a cubic Bezier curve once Launch is called. A jug launched from
 * the left third of the screen aims at the object tagged bobbaHitLayer and stuns Bobba on landing.
 * A jug launched further right lands a third of the screen width left of from and then just
 * disappears.
 */
using UnityEngine;

public class MilkJugTrajectory : MonoBehaviour
{
	 bool wasThrowen = false;
	/// <summary>
	/// Curve parameter gained per second, so a flight lasts 1 / 1.2, about 0.83 seconds.
	/// </summary>
	float speed = 1.2f;
	protected float distanceTraveled = 0.0f;
	
	protected float vectorMagnitude = 0.0f;
	
	[HideInInspector]
	public Vector3 P1;
	[HideInInspector]
	public Vector3 P2;
	[HideInInspector]
	public Vector3 P3;
	[HideInInspector]
	public Vector3 P4;
	private GameObject center;
	private bool stunBobba = false;
	
	void Awake()
	{
		center = GameObject.FindGameObjectWithTag ("bobbaHitLayer");
	}

	public void Launch(Vector3 from)
	{
		// Detaching keeps a moving parent from shifting the jug mid-flight.
		transform.parent = null;//to avoid bugs
		P1 = transform.position;
		if (P1.x < Cam2D.Instance.Width / 3) {
			P4 = center.transform.position;
			stunBobba = true;
		} else {
			P4 = new Vector3(from.x - Cam2D.Instance.Width / 3, from.y, from.z);
		}
		vectorMagnitude = (P1 - P4).magnitude;
		P2 = new Vector3 (P1.x - vectorMagnitude / 3, P1.y + (vectorMagnitude / 3 * 2), transform.position.z);
		P3 = new Vector3 (P4.x + vectorMagnitude / 3, P4.y + vectorMagnitude / 3, transform.position.z);
		
		wasThrowen = true;
	}
	
	void Update()
	{
		if (wasThrowen)
		{
			distanceTraveled += Time.deltaTime * speed;
			transform.position = GetCurrentPos(distanceTraveled);
			if (distanceTraveled >= 1.0f)
			{
				if (stunBobba)
				{
					Bobba.Instance.Stun();
				}
				Destroy(gameObject);
			}
		}
	}
	
	protected Vector3 GetCurrentPos(float t)
	{
		t = Mathf.Clamp01(t);
		return Mathf.Pow (1f - t, 3f) * P1 + 3f * Mathf.Pow (1f - t, 2f) * t * P2 + 3f * (1f - t) * Mathf.Pow (t, 2f) * P3 + Mathf.Pow (t, 3f) * P4;
	}
}
