/// <summary>
/// Shop prices in coins. *_AMMO_PRICE buys one pack of ammo or items; the upgrade arrays hold one
/// price per level 0 to 4, the price of going up from that level.
/// </summary>
public static class Constants
{
	/// <summary>
	/// There is no shotgun ammo price here; the shotgun has no ammo count, only a clip that
	/// refills.
	/// </summary>
	public const int UZZI_AMMO_PRICE = 50;
	public const int M4A1_AMMO_PRICE = 75;
	public const int CROSSBOW_AMMO_PRICE = 100;
	public const int FLAMETHROWER_AMMO_PRICE = 125;
	public const int GRENADE_AMMO_PRICE = 60;
	public const int MOLOTOV_AMMO_PRICE = 60;
	public const int MINE_AMMO_PRICE = 80;
	public const int POISON_BARREL_AMMO_PRICE = 90;
	public const int TIMED_BOMB_AMMO_PRICE = 100;
	public const int TAR_AMMO_PRICE = 70;
	public const int STUNNER_AMMO_PRICE = 90;

	/// <summary>
	/// Clip levels feed ShotgunManager's clip size of 4 + 2 × level: paying all five steps, 100 +
	/// 200 + 400 + 700 + 1000 = 2400 coins, takes the clip from 4 to 14 shells.
	/// </summary>
	public static readonly int[] SHOTGUN_CLIP_UPGRADES = { 100, 200, 400, 700, 1000 };
	public static readonly int[] SHOTGUN_DAMAGE_UPGRADES = { 100, 200, 400, 700, 1000 };
	public static readonly int[] UZZI_DAMAGE_UPGRADES = { 100, 200, 400, 700, 1000 };
	public static readonly int[] M4A1_DAMAGE_UPGRADES = { 150, 300, 500, 800, 1200 };
	public static readonly int[] CROSSBOW_DAMAGE_UPGRADES = { 150, 300, 500, 800, 1200 };
	/// <summary>
	/// Flamethrower and dog share the steepest track: 3400 coins from level 0 to 5, against 2400
	/// for the shotgun's damage.
	/// </summary>
	public static readonly int[] FLAMETHROWER_DAMAGE_UPGRADES = { 200, 400, 600, 900, 1300 };
	/// <summary>
	/// Grenade, molotov and tar share one track, 2000 coins in all.
	/// </summary>
	public static readonly int[] GRENADE_DAMAGE_UPGRADES = { 100, 200, 350, 550, 800 };
	public static readonly int[] MOLOTOV_DAMAGE_UPGRADES = { 100, 200, 350, 550, 800 };
	public static readonly int[] MINE_DAMAGE_UPGRADES = { 120, 250, 400, 600, 900 };
	public static readonly int[] POISON_BARREL_DAMAGE_UPGRADES = { 120, 250, 400, 600, 900 };
	public static readonly int[] TIMED_BOMB_DAMAGE_UPGRADES = { 150, 300, 450, 700, 1000 };
	public static readonly int[] DOG_DAMAGE_UPGRADES = { 200, 400, 600, 900, 1300 };
	public static readonly int[] TAR_DAMAGE_UPGRADES = { 100, 200, 350, 550, 800 };
	public static readonly int[] STUNNER_DAMAGE_UPGRADES = { 150, 300, 450, 700, 1000 };
}
