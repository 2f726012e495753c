/*
 * Runs the M4A1 as a coroutine loop while it is equipped. Each shot reuses a bullet from the
 * attached Pool and aims it near the touch point with a random spread that grows with distance. A
 * shot uses one round from both the clip and the saved stock, and a one-second reload refills the
 * clip from stock. Start must run before the loop, since it sets the clip size and fetches the
 * pool.
 */
using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{
	[RequireComponent(typeof(Pool))]
	public class M4A1Manager : GunManager
	{
		private int _clipCount;
		private Pool _pool;
		/// <summary>
		/// Wait in seconds between shots, so at most ten shots per second.
		/// </summary>
		private float _bulletCooldown = 0.1f;
		private float _bulletReloadTime = 1.0f;

		void Start()
		{
			// Writes 45 into the saved MaxClip and starts with a full clip of 45.
			_clipCount = DataStorage.Instance.SavedArmory.M4A1.MaxClip = 45;
			_pool = GetComponent<Pool>();
		}

		public override void Use()
		{
			Bobba.Instance.animator.Play("m4a1_idle");
			base.Use();
		}

		public IEnumerator M4A1Coroutine()
		{
			while (IsEquipped)
			{
				Weapon _stats = DataStorage.Instance.SavedArmory.M4A1;
				while (Bobba.Instance.IsStunned())
				{
					PlayIdle();
					yield return null;
				}

				if (_stats.NumOfItems == 0)
				{
					// An empty stock hands control back to the shotgun, which also ends this coroutine.
					GameManager.Instance.ResetToShotgun();
					yield break;
				}
				
				if (ShouldShoot() && _clipCount > 0)
				{
					if (!isShooting)
					{
						isShooting = true;
						PlayShooting();
					}

					// Pulled bullets are repositioned and reactivated here because
					// M4A1Bullet.Dispose only deactivates them.
					GameObject go = _pool.Pull();
					go.transform.position = bulletSpawnPoint.transform.position;
					go.SetActive(true);
					var bullet = go.GetComponent<M4A1Bullet>();

					Vector3 initialDestination = new Vector3(GameManager.Instance.TouchPoint.x, GameManager.Instance.TouchPoint.y,
						transform.position.z);
					float screenMagnitude = Cam2D.Instance.Width - transform.position.x;
					float targetMagnitude = (initialDestination - transform.position).magnitude;
					// The screen width cancels out whenever it is not zero, leaving distance / 15.
					// A target 30 units away gets up to ±2 units of random offset on each axis.
					float randomRangeModulus = (screenMagnitude / 15) * targetMagnitude / screenMagnitude;
					Vector3 updatedDestination = new Vector3(initialDestination.x + Random.Range(-randomRangeModulus, randomRangeModulus),
						initialDestination.y + Random.Range(-randomRangeModulus, randomRangeModulus), initialDestination.z);

					bullet.SetDestinationVector(updatedDestination);
					bullet.SetVisible(Utils.IsBulletVisible(go.transform.position, updatedDestination));

					_clipCount--;
					_stats.NumOfItems--;
					EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(M4A1Manager).ToString(), -1);

					yield return new WaitForSeconds(_bulletCooldown);
				}
				else
				{
					if (_clipCount == 0)
					{
						PlayReloading();
						yield return new WaitForSeconds(_bulletReloadTime);

						// The refill is the smaller of MaxClip and the remaining stock. With 45
						// and 12 left, the clip becomes 12.
						if (_stats.NumOfItems >= _stats.MaxClip)
						{
							_clipCount = (_stats.MaxClip);
						}
						else
						{
							_clipCount = (_stats.NumOfItems);
						}

						isReloading = false;
					}

					else
					{
						PlayIdle();
					}
					isShooting = false;
				}

				yield return null;
			}
		}

		private void PlayShooting()
		{
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_shooting, true);
		}

		private void PlayReloading()
		{
			isReloading = true;
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_reloading, true);
		}

		private void PlayIdle()
		{
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_m4a1_idle, true);
		}

		public override IEnumerator GetGunLogic()
		{
			return M4A1Coroutine();
		}
	}
}
