using UnityEngine;

/// <summary>
/// The unit in which a position value is given.
/// </summary>
public enum EPositionSystemUnit
{
    Percentage,	// the horizontal position is in percent of the screen width
    Pixels 		// the horizontal position is in pixel
};
