/*
 * A thrown bomb that lerps onto its target, then counts down about two seconds on a child
 * TextMesh. It then hits every enemy within 1.5 units for 200 damage scaled by the timed-bomb
 * upgrade level and spawns the explosion effect.
 */
using System;
using System.Collections;
using UnityEngine;


namespace GetOffMyLawn
{
	public class TimedBomb : ThrowableBulletScript
	{
		private TextMesh text;
		private float seconds;

		private void Start()
		{
			text = GetComponentInChildren<TextMesh>();
			// Start runs after the manager sets the position, so the flight starts one unit above
			// the target.
			P1 = transform.position;
		}

		private void Update()
		{
			if (P4.HasValue)
			{
					// At speed 7 the flight takes about 0.14 seconds.
					distanceTraveled += Time.deltaTime*GetSpeed();
					transform.position = Vector3.Lerp(P1, P4.Value, distanceTraveled);
			
					if (distanceTraveled >= 1)
					{
						OnLand();
						// Clearing P4 stops the flight branch, so the countdown coroutine starts
						// only once.
						P4 = null;
						StartCoroutine(WaitAndDetonate());
					}
			}
		}

		private IEnumerator WaitAndDetonate()
		{
			const float step = 0.4f;

			// This loop runs about five 0.4-second steps. The label shows 2, 2, 1, 1, 0 as seconds
			// rises from 0 to 1.6.
			for (float i = 0; i < 2; i += step)
			{
				text.text = Math.Round(2 - seconds).ToString();
				yield return new WaitForSeconds(step);
				seconds += step;
			}
			Collider2D[] colliders;
			colliders = Physics2D.OverlapCircleAll(transform.position, GetHitRadius(), mobsLayer);

			foreach (Collider2D collider in colliders)
			{
				var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
				if (enemy != null)
				{
					OnHitEnemy(enemy);
				}

			}
			// Unity destroys the object at the end of the frame, so the next line can still read
			// its position.
			Destroy(gameObject);
			GameObject explosion = Instantiate(Resources.Load("Ingame/Throwable/Effects/GrenadeExplosion", typeof(GameObject)), transform.position, Quaternion.identity) as GameObject;
		}

		public override bool CanBeInterceptedByBossCollider()
		{
			return false;
		}

		public override float GetHitRadius()
		{
			return 1.5f;
		}

		public override float GetSpeed()
		{
			return 7f;
		}

		public override void OnHitEnemy(AbstractEnemy enemy)
		{
			enemy.Hit((int)(200 * GetDamageUpgradeMultiplier()), this);
		}

		public override void OnLand()
		{

		}

		

		private static float GetDamageUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.TimedBomb.UpgradeLevel)
			{
				case 1: return 1;
				case 2: return 1.25f;
				case 3: return 1.5f;
				case 4: return 1.75f;
				case 5: return 2;
				default: return 1;
			}
		}
	}
}
