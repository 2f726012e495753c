/*
 * Switches its object off half a second after each enable, and cancels that pending call if the
 * object is disabled sooner.
 */
using UnityEngine;

public class BulletsHit : MonoBehaviour
{
	void OnEnable()
	{
		Invoke("SetInactive", 0.5f);	
	}

	void OnDisable()
	{
		CancelInvoke("SetInactive");
	}

	void SetInactive()
	{
		gameObject.SetActive(false);
	}
}
