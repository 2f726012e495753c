using System.Collections.Generic;

namespace GetOffMyLawn
{
	/// <summary>
	/// One save copy (device or cloud): values keyed by EnumKeys member name, one dictionary per
	/// value type. Public fields so Utils.Serialize writes them all.
	/// </summary>
	public class SaveSlot
	{
		public Dictionary<string, string> stringDictionary = new Dictionary<string, string>();
		public Dictionary<string, int> intDictionary = new Dictionary<string, int>();
		public Dictionary<string, float> floatDictionary = new Dictionary<string, float>();
		public Dictionary<string, bool> boolDictionary = new Dictionary<string, bool>();
	}
}
