using UnityEngine;

/// <summary>
/// Chooses which screen dimension drives an element's scale.
/// </summary>
public enum EConstrain
{
	ScreenOrientation, // scale by the direction of the screen
	FitToScreen, // scale to maximum extent
	Width, // scale to fit width when portrait, height when landscape
	Height // scale to fit height when portrait, width when landscape
};
