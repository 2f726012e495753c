/*
 * Names each saved value as an enum member, grouped into save data, in-app prices and per-level
 * scores. Item groups mostly follow a was_showed, is_unlocked, count or bullets, and upgrade_level
 * pattern, but not every item has all of these keys. For example, Dog has no count key, and Coins
 * has only two keys.
 */
using UnityEngine;

/// <summary>
/// Enumeration holding the key names used to save the game data.
/// </summary>
[System.Serializable]
public enum EnumKeys
{
	#region Saves
	/// <summary>
	/// Saves is fixed at 0, so each later member takes the next integer. Inserting or reordering
	/// members shifts the numeric value of every member after that point.
	/// </summary>
	Saves = 0,

	Shotgun_clip_capacity_upgrade_level,
	Shotgun_damage_upgrade_level,

	M4A1_was_showed,
	M4A1_is_unlocked,
	M4A1_clip_capacity,
	M4A1_bullets,
	M4A1_upgrade_level,

	Crossbow_was_showed,
	Crossbow_is_unlocked,
	Crossbow_bullets,
	Crossbow_upgrade_level,

	Flamethrower_was_showed,
	Flamethrower_is_unlocked,
	Flamethrower_bullets,
	Flamethrower_upgrade_level,

	Uzzi_was_showed,
	Uzzi_is_unlocked,
	Uzzi_clip_capacity,
	Uzzi_bullets,
	Uzzi_upgrade_level,

	Grenade_was_showed,
	Grenade_is_unlocked,
	Grenade_num_of_items,
	Grenade_upgrade_level,

	Molotov_was_showed,
	Molotov_is_unlocked,
	Molotov_num_of_items,
	Molotov_upgrade_level,

	PoisonBarrel_was_showed,
	PoisonBarrel_is_unlocked,
	PoisonBarrel_num_of_items,
	PoisonBarrel_upgrade_level,

	Mine_was_showed,
	Mine_is_unlocked,
	Mine_num_of_items,
	Mine_upgrade_level,

	TimedBomb_was_showed,
	TimedBomb_is_unlocked,
	TimedBomb_num_of_items,
	TimedBomb_upgrade_level,

	Dog_was_showed,
	Dog_is_unlocked,
	Dog_upgrade_level,

	Tar_was_showed,
	Tar_is_unlocked,
	Tar_num_of_items,
	Tar_upgrade_level,

	Spikes_was_showed,
	Spikes_is_unlocked,
	Spikes_num_of_items,
	Spikes_upgrade_level,

	Checkpoint_time_of_day,
	Checkpoint_day,
	Checkpoint_week,

	Coins_was_showed,
	Coins_num_of_items,

	Pills_was_showed,
	Pills_num_of_items,

	Bobba_sanity_was_showed,
	Bobba_sanity_num_of_items,

	Dog_attack_time_was_showed,
	Dog_attack_time_num_of_items,

	Dog_timer_was_showed,
	Dog_timer_num_of_items,

	Identity_social_type,
	Identity_platform_type,
	Identity_social_id,
	Identity_name,
	Identity_email,
	#endregion

	#region InApp Products
	/// <summary>
	/// There is one price key per purchasable product, kept separate from the per-item save keys
	/// above.
	/// </summary>
	InApp_price_shotgun, 
	InApp_price_uzzi,
	InApp_price_M4A1,
	InApp_price_crossbow,
	InApp_price_flame_thrower,
	InApp_price_grenade,
	InApp_price_molotov,
	InApp_price_poison_barrel,
	InApp_price_mine,
	InApp_price_timed_bomb,
	InApp_price_dog,
	InApp_price_tar,
	InApp_price_stunner,
	InApp_price_pack_chill_pils,
	#endregion

	#region Scores
	/// <summary>
	/// There are twenty-five score keys, covering levels 0 through 24. A level index above 24 has
	/// no matching key.
	/// </summary>
	Score_level_0,
	Score_level_1,
	Score_level_2,
	Score_level_3,
	Score_level_4,
	Score_level_5,
	Score_level_6,
	Score_level_7,
	Score_level_8,
	Score_level_9,
	Score_level_10,
	Score_level_11,
	Score_level_12,
	Score_level_13,
	Score_level_14,
	Score_level_15,
	Score_level_16,
	Score_level_17,
	Score_level_18,
	Score_level_19,
	Score_level_20,
	Score_level_21,
	Score_level_22,
	Score_level_23,
	Score_level_24
	#endregion
}
