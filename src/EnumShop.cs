using UnityEngine;

/// <summary>
/// Enume that represents the shop tabs
/// </summary>
public enum EnumShop
{
	/// <summary>
	/// Specials is 0, so an unset tab value selects it.
	/// </summary>
	Specials,
	Weapons,
	Explosives,
	Defences
}
