/*
 * A mob counted in the static OnScene that, while enabled, raises a heal event of 0.5 every 0.2
 * seconds plus one frame. Disabling the object stops the bursts and enabling it starts them again.
 * AbstractMob lowers the count when a Priest dies or reaches Bobba.
 */
using System.Collections;
using System.Collections.Generic;
using GetOffMyLawn;
using UnityEngine;

namespace GetOffMyLawn
{
	public class Priest : AbstractMob
	{
		public static int OnScene = 0;
		public Stats stats;

		protected override void Start ()
		{
			base.Start();
			OnScene++;
		}

		void OnEnable()
		{
			StartCoroutine("HealBursts");
		}

		void OnDisable()
		{
			StopCoroutine("HealBursts");
		}

		IEnumerator HealBursts()
		{
			while (true)
			{
				yield return new WaitForSeconds(0.2f);
				EventDispatcher.GetInstance().TriggerHeal(0.5f);
				yield return null;
			}
		}

		protected override Stats GetStats()
		{
			return stats;
		}
	
		protected override void SetStats(Stats stats)
		{
			this.stats = stats;
		}
	}
}
