using System.Collections.Generic;
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Stunner on the lawn: pushes back each enemy that comes within 1 unit, and is removed after
	/// 10 s.
	/// </summary>
	public class Stunner : MonoBehaviour
	{
		public LayerMask mobsLayer;

		/// <summary>
		/// Enemies inside on the last frame; only newcomers are pushed, so one contact is one push.
		/// </summary>
		private HashSet<AbstractEnemy> _touching = new HashSet<AbstractEnemy>();

		private void Start()
		{
			Invoke("Dispose", 10);
		}

		private void Update()
		{
			var inside = new HashSet<AbstractEnemy>();
			foreach (Collider2D collider in Physics2D.OverlapCircleAll(transform.position, 1.0f, mobsLayer))
			{
				var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
				if (enemy != null && inside.Add(enemy) && !_touching.Contains(enemy))
				{
					enemy.PushBack();
				}
			}
			_touching = inside;
		}

		private void Dispose()
		{
			Destroy(gameObject);
		}
	}
}
