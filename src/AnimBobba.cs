using UnityEngine;

/// <summary>
/// Enumeração que contém os estados do animator da Bobba.
/// </summary>
public enum AnimBobba{
	is_shotgun_shooting, //bool
	is_shotgun_reloading, //bool
	is_shotgun_idle, //bool
	is_uzzi_shooting, //bool
	is_uzzi_reloading, //bool
	is_uzzi_idle, //bool
	is_m4a1_shooting, //bool
	is_m4a1_reloading, //bool
	is_m4a1_idle, //bool
	is_flamethrower_shooting, //bool
	is_flamethrower_reloading, //bool
	is_flamethrower_idle, //bool
	/// <summary>
	/// Crossbow has only shooting and idle states, with no crossbow reloading entry.
	/// </summary>
	is_crossbow_shooting, //bool
	is_crossbow_idle, //bool
	stunned //bool
}
