using UnityEngine;
 
public class IgnoreRaycast : MonoBehaviour, ICanvasRaycastFilter
{
	/// <summary>
	/// Always false, so UI raycasts pass through this graphic to whatever lies beneath.
	/// </summary>
	public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
	{
	    return false; // ignore all raycasts to this object
    }
}
