using UnityEngine;

/// <summary>
/// Enume that represents the characters out there
/// </summary>
public enum EnumCharacter
{
	/// <summary>
	/// Boba is 0, the default value of an unassigned field.
	/// </summary>
	Boba,
	Dog,
	Milkman,
	Postman,
	Policeman,
	Monk,
	CandyGirl,
	CableGuy, 
	Grandma
}
