/*
 * Deactivates the parent object when an animation calls OnComplete.
 */
using UnityEngine;

public class DisableObjWhenAnimEnds : MonoBehaviour
{
	public DisableObjWhenAnimEnds()
	{
	}

	public void OnComplete()
	{
		base.transform.parent.gameObject.SetActive(false);
	}
}
