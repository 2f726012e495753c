using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Shotgun: each shot fires one real pellet at the touch point with fake pellets around it. It
	/// has no ammo count, only a clip of 4 shells plus 2 per clip upgrade, refilled after a 1 s
	/// reload once empty.
	/// </summary>
	[RequireComponent(typeof(Pool))]
	public class ShotgunManager : GunManager
	{
		/// <summary>
		/// Cleared by each shot and set by the shot animation's end event (AnimationListener), so
		/// the next shot waits for the animation.
		/// </summary>
		public static bool animationDidEnd = true;

		private const int FakePellets = 4;
		private const float FakeSpread = 1.0f;
		private int _clipCount;
		private Pool _pool;
		private float _reloadTime = 1.0f;

		/// <summary>
		/// Set up in Awake, because GameManager equips the shotgun in its own Start.
		/// </summary>
		protected override void Awake()
		{
			base.Awake();
			_pool = GetComponent<Pool>();
			_clipCount = GetClipSize();
		}

		/// <summary>
		/// Equipping cuts any shot animation, so the gate opens and the bools start from idle.
		/// </summary>
		public override void Use()
		{
			Bobba.Instance.animator.Play("shotgun_idle");
			animationDidEnd = true;
			PlayIdle();
			base.Use();
		}

		public IEnumerator ShotgunCoroutine()
		{
			while (IsEquipped)
			{
				while (Bobba.Instance.IsStunned())
				{
					// The stun cuts the shot animation, so its end event will not come.
					animationDidEnd = true;
					PlayIdle();
					yield return null;
				}

				if (animationDidEnd)
				{
					if (_clipCount == 0)
					{
						PlayReloading();
						yield return new WaitForSeconds(_reloadTime);
						_clipCount = GetClipSize();
						isReloading = false;
					}
					// One idle frame between shots sets the shooting bool false, so the next shot
					// starts its animation again.
					else if (ShouldShoot() && !isShooting)
					{
						Shoot();
					}
					else
					{
						isShooting = false;
						PlayIdle();
					}
				}
				yield return null;
			}
		}

		private void Shoot()
		{
			isShooting = true;
			animationDidEnd = false;
			PlayShooting();

			Vector3 target = new Vector3(GameManager.Instance.TouchPoint.x, GameManager.Instance.TouchPoint.y, transform.position.z);
			FirePellet(target, false);
			for (int i = 0; i < FakePellets; i++)
			{
				FirePellet(target + new Vector3(Random.Range(-FakeSpread, FakeSpread), Random.Range(-FakeSpread, FakeSpread), 0), true);
			}
			_clipCount--;
		}

		private void FirePellet(Vector3 destination, bool isFake)
		{
			// Placed before SetActive so a reused pellet does not show at its old spot; Dispose
			// brings it back to the spawn vector.
			GameObject go = _pool.Pull();
			go.transform.position = bulletSpawnPoint.transform.position;
			ShotgunBullet pellet = go.GetComponent<ShotgunBullet>();
			pellet.isFake = isFake;
			pellet.SetSpawnVector(bulletSpawnPoint.transform.position);
			go.SetActive(true);
			pellet.SetDestinationVector(destination);
		}

		private static int GetClipSize()
		{
			return 4 + 2 * DataStorage.Instance.SavedArmory.Shotgun.UpgradeClip;
		}

		private void PlayShooting()
		{
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_shooting, true);
		}

		private void PlayReloading()
		{
			isReloading = true;
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_reloading, true);
		}

		private void PlayIdle()
		{
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_shotgun_idle, true);
		}

		public override IEnumerator GetGunLogic()
		{
			return ShotgunCoroutine();
		}
	}
}
