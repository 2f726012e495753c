using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Tar on the lawn: slows every enemy within 1.5 units each frame, and is removed after 10 s.
	/// </summary>
	public class TarPuddle : MonoBehaviour
	{
		public LayerMask mobsLayer;

		private void Start()
		{
			Invoke("Dispose", 10);
		}

		/// <summary>
		/// Runs before the mobs' walking coroutines in the frame, which clear the slow after each
		/// step, so an enemy is slowed only while it stays in the tar.
		/// </summary>
		private void Update()
		{
			foreach (Collider2D collider in Physics2D.OverlapCircleAll(transform.position, 1.5f, mobsLayer))
			{
				var enemy = collider.transform.root.GetComponentInChildren<AbstractEnemy>();
				if (enemy != null)
				{
					enemy.Slow();
				}
			}
		}

		private void Dispose()
		{
			Destroy(gameObject);
		}
	}
}
