/*
 * Runs the crossbow as a coroutine loop while it is equipped. Each pass it waits out any stun,
 * then either fires one bolt toward the touch point when ShouldShoot allows and stock remains, or
 * plays a short reload or the idle pose. Stock is read from and written back to the saved armory,
 * and each shot sends -1 to the UI circle keyed by this class name.
 */
using System.Collections;
using UnityEngine;

namespace GetOffMyLawn
{
	public class CrossbowManager : GunManager
	{
		public Bolt crossbowBulletPrefab;
		/// <summary>
		/// True when bolts are in stock at the start and again after each 0.25 s reload pause; a
		/// shot clears it. The shoot branch itself does not check it.
		/// </summary>
		private bool _isLoaded;

		public override void Use()
		{
			Bobba.Instance.animator.Play("crossbow_idle");
			base.Use();
		}

		public IEnumerator CrossbowCoroutine()
		{
			_isLoaded = DataStorage.Instance.SavedArmory.Crossbow.NumOfItems > 0;
			while (IsEquipped)
			{
				Weapon _stats = DataStorage.Instance.SavedArmory.Crossbow;
				while (Bobba.Instance.IsStunned())
				{
					PlayIdle();
					yield return null;
				}

				// With no bolts left it asks the game manager to switch to the shotgun. The shoot
				// and reload branches below also require stock, so this pass only ends in the idle
				// pose.
				if (_stats.NumOfItems == 0)
				{
					GameManager.Instance.ResetToShotgun();
				}
				
				if (ShouldShoot() && _stats.NumOfItems > 0)
				{
					if (!isShooting)
					{
						isShooting = true;
						PlayShooting();
					}

					Bolt bullet = Instantiate(crossbowBulletPrefab, bulletSpawnPoint.transform.position, Quaternion.identity) as Bolt;
					Vector3 destination = new Vector3(GameManager.Instance.TouchPoint.x, GameManager.Instance.TouchPoint.y, transform.position.z);
					bullet.SetDestinationVector(destination);
					bullet.transform.parent = transform;
					bullet.SetVisible(Utils.IsBulletVisible(bulletSpawnPoint.transform.position, destination));
					_stats.NumOfItems--;
					_isLoaded = false;
					EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(CrossbowManager).ToString(), -1);
					// One second between bolts. The reload pause below runs only on passes where
					// no shot is taken.
					yield return new WaitForSeconds(1);
				}
				else
				{
					if (!_isLoaded && _stats.NumOfItems > 0)
					{
						// isReloading stays true only for this 0.25 s wait.
						isReloading = true;
						yield return new WaitForSeconds(.25f);
						_isLoaded = true;
						isReloading = false;
					}
					else if (!Bobba.Instance.animator.GetBool(AnimBobba.is_crossbow_idle.ToString()))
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
			Bobba.Instance.SetBool(AnimBobba.is_crossbow_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_crossbow_shooting, true);
		}

		private void PlayIdle()
		{
			Bobba.Instance.SetBool(AnimBobba.is_crossbow_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_crossbow_idle, true);
		}

		public override IEnumerator GetGunLogic()
		{
			return CrossbowCoroutine();
		}
	}
}
