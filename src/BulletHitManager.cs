/*
 * Loads one BulletsHitFX instance from Resources into a static field and hides it. Hit effects are
 * handed out from a Pool component on the same object; the pool is only fetched in Start.
 */
using UnityEngine;

public class BulletHitManager : MonoBehaviour
{
	GetOffMyLawn.Pool pool;
	public static BulletHitManager Instance;
	[HideInInspector]
	public static GameObject bulletsHit;

	void Awake()
	{
		Instance = this;
		bulletsHit = Instantiate(Resources.Load("Ingame/BulletsHitFX")) as GameObject;
		// Hide bullet hit
		bulletsHit.SetActive(false);
	}
	// Use this for initialization
	void Start()
	{
		pool = GetComponent<GetOffMyLawn.Pool>();
	}
	
	public GameObject GetBulletHit()
	{
		return pool.Pull();
	}
}
