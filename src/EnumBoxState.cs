/*
 * Three box states, numbered explicitly from 1 rather than 0.
 */
using UnityEngine;

public enum EnumBoxState
{
	Locked = 1,
	Unlocked = 2,
	Destroyed = 3
}
