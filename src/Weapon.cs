/// <summary>
/// Armory entry for one weapon type, with its clip size, clip upgrade value and array of clip
/// prices.
/// </summary>
public class Weapon : ArmoryItem
{
    public enum Types
    {
        M4A1,
        Crossbow,
        FlameThrower,
        Shotgun,
        Uzzi
    }

    public Types Type;

    public int MaxClip;

    public int UpgradeClip;

    public int[] ClipPrices;

    public Weapon(Types type)
    {
        this.Type = type;
    }
}
