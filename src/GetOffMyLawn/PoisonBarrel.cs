/*
 * A placed barrel that poisons every enemy within 3 units two seconds after it appears. Each enemy
 * takes 50 damage over 3 seconds, with no upgrade scaling. The barrel is destroyed 3 seconds after
 * that.
 */
using UnityEngine;

namespace GetOffMyLawn
{
	public class PoisonBarrel : MonoBehaviour
	{
		private bool _hasLanded;
		public LayerMask mobsLayer;

		private void Start()
		{
			Invoke("Explode", 2);
		}
		
		private void Explode()
		{
			Collider2D[] overlapedCollider2Ds = Physics2D.OverlapCircleAll(transform.position, 3.0f, mobsLayer);

			foreach (Collider2D collider in overlapedCollider2Ds)
			{
				var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
				if (enemy != null)
				{
					enemy.Poison(new DamageOverTime(){seconds = 3, damage = 50}, this);
				}
			}

			// The barrel stays for 3 more seconds after releasing the poison.
			Invoke("Dispose", 3);
		}

		void OnDrawGizmos()
		{
			Gizmos.color = Color.white;
			// Editor-only outline matching the 3-unit poison radius.
			Gizmos.DrawWireSphere(transform.position, 3);
		}

		private void Dispose()
		{
			Destroy(gameObject);
		}
	}
}
