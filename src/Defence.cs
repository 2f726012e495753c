/*
 * An armory item marked as a dog, stunner or tar defence.
 */
using UnityEngine;

public class Defence : ArmoryItem
{
	public enum Types 
	{
		Dog,
		Stunner,
		Tar
	}

	public Defence.Types Type;

	public Defence() {}


	public Defence(Defence.Types type)
	{
		Type = type;
	}
}
