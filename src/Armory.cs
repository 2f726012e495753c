using System.Collections.Generic;

/// <summary>
/// Every weapon, explosive and defence the player owns. Each field is named exactly as its type's
/// enum value, because UIItem and UIRootIngame look them up by that name; the lists hold the same
/// objects, in shop order.
/// </summary>
public class Armory {
    public Weapon Shotgun = new Weapon (Weapon.Types.Shotgun);
    public Weapon Uzzi = new Weapon (Weapon.Types.Uzzi);
    public Weapon M4A1 = new Weapon (Weapon.Types.M4A1);
    public Weapon Crossbow = new Weapon (Weapon.Types.Crossbow);
    public Weapon FlameThrower = new Weapon (Weapon.Types.FlameThrower);

    public Explosive Grenade = new Explosive (Explosive.Types.Grenade);
    public Explosive Molotov = new Explosive (Explosive.Types.Molotov);
    public Explosive Mine = new Explosive (Explosive.Types.Mine);
    public Explosive PoisonBarrel = new Explosive (Explosive.Types.PoisonBarrel);
    public Explosive TimedBomb = new Explosive (Explosive.Types.TimedBomb);

    public Defence Dog = new Defence (Defence.Types.Dog);
    public Defence Stunner = new Defence (Defence.Types.Stunner);
    public Defence Tar = new Defence (Defence.Types.Tar);

    public List<Weapon> weapons;
    public List<Explosive> explosives;
    public List<Defence> defences;

    public Armory () {
        weapons = new List<Weapon> { Shotgun, Uzzi, M4A1, Crossbow, FlameThrower };
        explosives = new List<Explosive> { Grenade, Molotov, Mine, PoisonBarrel, TimedBomb };
        defences = new List<Defence> { Dog, Stunner, Tar };
    }
}
