/*
 * An armory item that only records which explosive kind it is, with the kinds numbered explicitly
 * from 0 to 4.
 */
using UnityEngine;

public class Explosive : ArmoryItem
{
	#region Members
	public Explosive.Types 		Type;
	#endregion
	
	public Explosive( Explosive.Types type )
	{
		Type = type;
	}
	
	public enum Types
	{
		Grenade = 0, 
		Molotov =1,
		Mine =2,
		PoisonBarrel = 3,
		TimedBomb = 4
		
	}
}
