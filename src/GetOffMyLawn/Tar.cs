namespace GetOffMyLawn
{
	/// <summary>
	/// The tar defence's upgrade effect, read by mobs slowed by tar.
	/// </summary>
	public static class Tar
	{
		/// <summary>
		/// Multiplier on a tarred mob's speed for Armory.Tar's upgrade level: the inverse of the
		/// weapons' damage steps, so each upgrade slows more.
		/// </summary>
		public static float GetUpgradeMultiplier()
		{
			switch (DataStorage.Instance.SavedArmory.Tar.UpgradeLevel)
			{
				case 1: return 1;
				case 2: return 1 / 1.25f;
				case 3: return 1 / 1.5f;
				case 4: return 1 / 1.75f;
				case 5: return 1 / 2f;
				default: return 1;
			}
		}
	}
}
