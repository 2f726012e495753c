/*
 * Value type pairing a damage amount with a duration in seconds.
 */
using UnityEngine;

namespace GetOffMyLawn{
	public struct DamageOverTime{
		public float seconds;
		public float damage;
	}
}
