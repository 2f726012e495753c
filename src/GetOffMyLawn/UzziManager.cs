using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Uzzi gun: fires pooled M4A1 bullets with a wide spread, 0.07 s between shots, from a clip
	/// of the armory's MaxClip that a 1 s reload refills from stock.
	/// </summary>
	[RequireComponent(typeof(Pool))]
	public class UzziManager : GunManager
	{
		private int _clipCount;
		private Pool _pool;
		private float _bulletCooldown = 0.07f;
		private float _bulletReloadTime = 1.0f;

		void Start()
		{
			_pool = GetComponent<Pool>();
			_clipCount = GetRefill(DataStorage.Instance.SavedArmory.Uzzi);
		}

		public override void Use()
		{
			Bobba.Instance.animator.Play("uzzi_idle");
			base.Use();
		}

		public IEnumerator UzziCoroutine()
		{
			while (IsEquipped)
			{
				Weapon _stats = DataStorage.Instance.SavedArmory.Uzzi;
				while (Bobba.Instance.IsStunned())
				{
					PlayIdle();
					yield return null;
				}

				// An empty stock hands control back to the shotgun, which also ends this
				// coroutine.
				if (_stats.NumOfItems == 0)
				{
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

					GameObject go = _pool.Pull();
					go.transform.position = bulletSpawnPoint.transform.position;
					go.SetActive(true);
					var bullet = go.GetComponent<M4A1Bullet>();

					// The spread grows with distance: up to a tenth of it on x and y.
					Vector3 destination = new Vector3(GameManager.Instance.TouchPoint.x, GameManager.Instance.TouchPoint.y, transform.position.z);
					float spread = (destination - transform.position).magnitude / 10;
					destination += new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), 0);

					bullet.SetDestinationVector(destination);
					bullet.SetVisible(Utils.IsBulletVisible(go.transform.position, destination));

					_clipCount--;
					_stats.NumOfItems--;
					EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(UzziManager).ToString(), -1);

					yield return new WaitForSeconds(_bulletCooldown);
				}
				else
				{
					// Only an empty clip is reloaded.
					if (_clipCount == 0)
					{
						PlayReloading();
						yield return new WaitForSeconds(_bulletReloadTime);
						_clipCount = GetRefill(_stats);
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

		/// <summary>
		/// A full clip, or what is left in stock if that is less.
		/// </summary>
		private static int GetRefill(Weapon stats)
		{
			return Mathf.Min(stats.MaxClip, stats.NumOfItems);
		}

		private void PlayShooting()
		{
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_shooting, true);
		}

		private void PlayReloading()
		{
			isReloading = true;
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_reloading, true);
		}

		private void PlayIdle()
		{
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_uzzi_idle, true);
		}

		public override IEnumerator GetGunLogic()
		{
			return UzziCoroutine();
		}
	}
}
