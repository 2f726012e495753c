using UnityEngine;

/// <summary>
/// Enume that represents the times of day
/// </summary>
public enum EnumTimeOfDay
{
	/// <summary>
	/// Numbering starts at 1: Afternoon is 2, Night is 3.
	/// </summary>
	Morning = 1,
	Afternoon,
	Night
}
