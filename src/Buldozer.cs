/*
 * A boss enemy that moves its root left at its stat speed until it reaches the x of Bobba's head,
 * then holds there while both are alive. Pushes have no effect on it. On death it disables its
 * colliders, removes the health bar, plays the die animation and destroys its parent after one
 * second.
 */
using System.Collections;
using GetOffMyLawn;
using UnityEngine;

public class Buldozer : AbstractEnemy
{
	private Stats stats;
	
	/// <summary>
	/// The fire and death effects are looked up before base.Start, because that call starts the AI.
	/// </summary>
	protected virtual void Start()
    {
        fireFX = transform.root.Find("FireFX").GetComponent<MobFireFXTimer>();
        puffFX = transform.root.Find("DeathFX").gameObject;
		base.Start();
	}

	protected override void SetStats(Stats stats)
	{
		this.stats = stats;
	}

	protected override Stats GetStats()
	{
		return stats;
	}

	protected override IEnumerator GetAI()
    {
		return BossAI();
	}
	
	private IEnumerator BossAI()
	{
		while (isAlive && Bobba.Instance.IsAlive())
		{
			if (transform.root.GetPositionX() >= Bobba.Instance.head.transform.GetPositionX())
			{
				transform.root.position = new Vector3(
                    transform.root.GetPositionX() - Time.deltaTime * GetSpeed(), transform.root.GetPositionY(), transform.root.GetPositionZ());
			}
			yield return null;
		}
	}

    public override void PushBack() { }

	public override void Die()
	{
		if (!isAlive) 
		{
			return;
		}
		
		isAlive = false;
		fireFX.gameObject.SetActive(false);


        GetComponentInParent<DisableColliders>().HandleMobKill();
        Destroy(healthBar.gameObject);

		GetComponentInChildren<Animator>().Play("die");
		Destroy(transform.parent.gameObject, 1f);
	}
}
