/*
 * Drives the flamethrower as a coroutine loop while it is equipped. Each shot spawns a fireball
 * toward the touch point and uses one unit of both fuel and saved stock. When fuel reaches zero
 * and stock remains, it waits one second and refills fuel from stock. The three Play methods set
 * the character's animation flags so that only one of idle, shooting or reloading is on.
 */
using UnityEngine;
using System.Collections;

namespace GetOffMyLawn
{
	public class FlamethrowerManager : GunManager {

		/// <summary>
		/// Shots left before the next reload. It starts at 20 whatever the saved stock is, and
		/// later refills are capped by MaxClip and the stock.
		/// </summary>
		private int _fuel;
		public Fireball fireballPrefab;

		// Use this for initialization
		void Start () {
			_fuel = 20;
		}

		public override void Use()
		{
			Bobba.Instance.animator.Play("flamethrower_idle");
			base.Use();
		}

		public IEnumerator FlamethrowerCoroutine()
		{
			while (IsEquipped)
			{
				Weapon _stats = DataStorage.Instance.SavedArmory.FlameThrower;
				while (Bobba.Instance.IsStunned())
				{
					PlayIdle();
					yield return null;
				}

				// An empty stock hands control back to the shotgun, which also ends this coroutine.
				if (_stats.NumOfItems == 0)
				{
					GameManager.Instance.ResetToShotgun();
					yield break;
				}
				
				// When no shot is taken and fuel is left, the loop falls to the idle branch.
				if (ShouldShoot() && _fuel > 0)
				{
					PlayShooting();

					Fireball fireball = Instantiate(fireballPrefab, bulletSpawnPoint.transform.position, Quaternion.identity) as Fireball;

					Vector3 destination = new Vector3(GameManager.Instance.TouchPoint.x, GameManager.Instance.TouchPoint.y,
						transform.position.z);

					fireball.SetDestinationVector(destination);
					_fuel--;
					_stats.NumOfItems--;
					EventDispatcher.GetInstance().TriggerUpdateUICircle(typeof(FlamethrowerManager).ToString(), -1);

					// At most about five fireballs per second.
					yield return new WaitForSeconds(.2f);
				}
				else if (_fuel == 0 && _stats.NumOfItems > 0)
				{
					PlayReloading();
					yield return new WaitForSeconds(1.0f);

					// The refill is the smaller of MaxClip and the remaining stock. With MaxClip
					// 20 and 7 left, fuel becomes 7.
					if (_stats.NumOfItems >= _stats.MaxClip)
					{
						_fuel = (_stats.MaxClip);
					}
					else
					{
						_fuel = (_stats.NumOfItems);
					}

					isReloading = false;
				}
				else
				{
					PlayIdle();
				}
				yield return null;
			}
		}

		private void PlayShooting()
		{
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_shooting, true);
		}
		
		private void PlayReloading()
		{
			isReloading = true;
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_idle, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_reloading, true);
		}

		private void PlayIdle()
		{
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_reloading, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_shooting, false);
			Bobba.Instance.SetBool(AnimBobba.is_flamethrower_idle, true);
		}

		
		public override IEnumerator GetGunLogic()
		{
			return FlamethrowerCoroutine();
		}
	}
}
