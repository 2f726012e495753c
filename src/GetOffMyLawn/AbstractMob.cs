/*
 * Shared behaviour for walking enemies. Start finds the fire and death effects on the root object.
 * The AI coroutine moves the parent object left each frame while it is at or right of Bobba's
 * head; past that point it hits Bobba and destroys itself. PushBack sets a flag that the next AI
 * frame turns into a 3-unit push to the right at 10 units per second. Die calls the parent's
 * DisableColliders, updates the per-type OnScene counters and removes the health bar, then plays
 * the death animation, shows the puff after 0.7 s and destroys the parent after 3 s.
 */
using System;
using System.Collections;
using UnityEngine;
using GetOffMyLawn;

namespace GetOffMyLawn
{
	public abstract class AbstractMob : AbstractEnemy
	{
		bool IsPushedBack;
		
		protected virtual void Start()
		{
			this.fireFX = this.transform.root.Find("FireFX").GetComponent<MobFireFXTimer>();
			this.puffFX = this.transform.root.Find ("DeathFX").gameObject;
			base.Start();
		}

		public override void PushBack() 
		{
			IsPushedBack = true;
		}

		protected override IEnumerator GetAI()
		{
			return AI();
		}

		IEnumerator AI()
		{
			while (this.isAlive && Bobba.Instance.IsAlive())
			{
				if (transform.parent.GetPositionX() >= Bobba.Instance.head.transform.GetPositionX())
				{
					if (IsPushedBack)
					{
						IsPushedBack = false;
						float pushToPosX = transform.parent.position.x + 3;
						while (transform.parent.position.x <= pushToPosX)
						{
							transform.parent.position = new Vector3(transform.parent.GetPositionX() + Time.deltaTime * 10, transform.parent.GetPositionY(), transform.parent.GetPositionZ());
							yield return null;
						}
					}
					else
					{
						// The new position is built from this transform's coordinates but written
						// to the parent, moving GetSpeed() units per second.
						this.transform.parent.position = new Vector3(this.transform.GetPositionX() - Time.deltaTime * GetSpeed(), this.transform.GetPositionY(), this.transform.GetPositionZ());
						this.isSlowed = false;
					}
				}
				else
				{
					// Reaching Bobba costs the mob its life without calling Die, so no death
					// animation or puff is shown; the OnScene counters still drop.
					if (this is Grandma)
						Grandma.OnScene--;
					if (this is Priest)
						Priest.OnScene--;
					Bobba.Instance.Hit();
					UnityEngine.Object.Destroy(this.transform.parent.gameObject);
				}
				yield return null;
			}
		}

		/// <summary>
		/// When the mob is Killed by bullet or losing the fight to Bobba.
		/// </summary>
		public override void Die()
		{
			// The guard keeps a second Die call from decrementing the counters again or destroying
			// the health bar twice.
			if ( !isAlive ) return;
			isAlive = false;

			fireFX.gameObject.SetActive(false);
			GetComponentInParent<DisableColliders>().HandleMobKill();
			if (this is Grandma)
				Grandma.OnScene--;
			if (this is Priest)
				Priest.OnScene--;

			UnityEngine.Object.Destroy(healthBar.gameObject);

			GetComponentInChildren<Animator>().Play("die");
			Invoke("ShowPuff",0.7f);
			UnityEngine.Object.Destroy(this.transform.parent.gameObject,3);


		}
		void ShowPuff(){
			puffFX.SetActive (true);
		}

	}
}
