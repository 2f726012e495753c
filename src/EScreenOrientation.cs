using UnityEngine;

/// <summary>
/// Only two values, so a square screen must map to one of them.
/// </summary>
public enum EScreenOrientation
{
    Portrait,   // the screen is more height than wide according to its size
    Landscape   // the screen is wider than high according to its size
}
