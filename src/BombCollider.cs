using UnityEngine;

/// <summary>
/// Holds no logic and exists as a component on objects.
/// </summary>
public class BombCollider : MonoBehaviour
{

	// Use this for initialization
	void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}
}
