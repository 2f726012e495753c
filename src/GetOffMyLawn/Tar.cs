namespace GetOffMyLawn
{
	/// <summary>
	/// The tar defence's upgrade effect, read by mobs slowed by tar.
	/// </summary>
	public static class Tar
	{
		/// <summary>
		/// Multiplier for Armory.Tar's upgrade level, the same steps as the weapons' damage upgrades.
		/// </summary>
		public static float GetUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.Tar.UpgradeLevel)
			{
				case 1: return 1;
				case 2: return 1.25f;
				case 3: return 1.5f;
				case 4: return 1.75f;
				case 5: return 2;
				default: return 1;
			}
		}
	}
}
