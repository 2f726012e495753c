/*
 * Runs the dog as one endless coroutine started in Start. Each pass looks for colliders on the
 * mobs layer within biteRadius of Bobba and skips the bulldozer's two tagged parts. For the first
 * match the dog leaps along a quadratic Bézier arc to the mob, kills its enemy component, shows
 * fightFX for half a second and raises the dog-attack event. It then walks back to its start point
 * and idles. After each scan it waits while DataStorage.DogMayAttack is false.
 */
using UnityEngine;
using System.Collections;
using GetOffMyLawn;

public class Dog : MonoBehaviour
{
	private GameObject fightFX;
	[SerializeField]
	private LayerMask mobsLayer;
	private float walkSpeed = 5.0f;
	private float attackSpeed = 2.0f;
	private float attackTime = 0.01f;
	private float biteRadius = 3.0f;

	// Use this for initialization
	void Start()
	{
		StartCoroutine("DogAI");
		fightFX = transform.FindChild("fightFX").gameObject;
	}

	IEnumerator DogAI()
	{
		var anim = GetComponentInChildren<Animator>();
		anim.Play("idle");

		var originPos = transform.position;
		while (true)
		{
			var mobs = Physics2D.OverlapCircleAll(Bobba.Instance.transform.position, biteRadius, mobsLayer);
			bool didAttack = false;
			foreach (var mob in mobs)
			{
				if (mob != null && mob.tag != "BulldozerBody" && mob.tag != "BulldozerCoup")
				{
					anim.Play("jump");
					float t = 0;
					while (t < 1 && mob != null && mob.gameObject != null)
					{
						t += Time.deltaTime * attackSpeed;
						var bend = (originPos + mob.gameObject.transform.position) / 2;
						// The arc's control point sits midway and is raised by twice the distance
						// over biteRadius; a mob 3 units away with a radius of 3 lifts it by 2.
						bend.y += (mob.gameObject.transform.position - originPos).magnitude / biteRadius * 2;
						transform.position = Utils.GetQuadraticBezierPoint( originPos, bend, mob.gameObject.transform.position, t );
						yield return null;
					}
					t = 0;
					if (mob != null && mob.gameObject != null)
					{
						AbstractEnemy e = mob.transform.root.GetComponentInChildren<AbstractEnemy>();
						if (e != null) e.Die();
						didAttack = true;
						fightFX.gameObject.SetActive(true);
						yield return new WaitForSeconds(0.5f);
						fightFX.gameObject.SetActive(false);
						EventDispatcher.GetInstance().TriggerDogAttack();
					}
					// Turn back
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					anim.Play("walk");
					var fromPos = transform.position;
					while (transform.position != originPos)
					{
						t += Time.deltaTime * walkSpeed;
						transform.position = Vector3.MoveTowards(fromPos, originPos, t);
						yield return null;
					}
					transform.localScale = new Vector3(-transform.localScale.x, transform.localScale.y, transform.localScale.z);
					anim.Play("idle");
					break;
				}
			}
			while (!DataStorage.Instance.DogMayAttack)
			{
					yield return null;
			}
			yield return null;
		}
	}
}
