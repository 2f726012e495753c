/*
 * Scales a child named BarPivot along x to show an enemy's remaining life as a share of the life
 * it had when Init was called.
 */
using UnityEngine;
using GetOffMyLawn;

public class HealthBar : MonoBehaviour
{
	private AbstractEnemy owner;
	private float maxLife;
	private float currentLife;
	private Transform bar;
	private float initialXscale;

	public void Init(AbstractEnemy o)
	{
		owner = o;
		maxLife = owner.Life;
		bar = transform.Find("BarPivot");
		initialXscale = bar.localScale.x;
	}

	void Update()
	{
		if (owner == null) return;
		// The ratio is clamped to 0..1: with 25 of 50 life and a starting scale of 2 the x scale
		// is 1, and life above the starting value never widens the bar.
		currentLife = Mathf.Clamp01(owner.Life / maxLife) * initialXscale;
		if (currentLife <= 0)
			bar.localScale = new Vector3(0, bar.GetLocalScaleY(), bar.GetLocalScaleZ());
		else
			bar.localScale = new Vector3(currentLife, bar.GetLocalScaleY(), bar.GetLocalScaleZ());
	}
}
