namespace GetOffMyLawn
{
	/// <summary>
	/// Result of the coin-catch round: coins collected and tap accuracy in percent.
	/// </summary>
	public class BonusLevel2Score
	{
		private static BonusLevel2Score _instance;

		public static BonusLevel2Score Instance
		{
			get
			{
				if (_instance == null)
				{
					_instance = new BonusLevel2Score();
				}
				return _instance;
			}
		}

		public int CoinsCollected;
		public int Accuracy;

		public override string ToString()
		{
			return "Coins collected: " + CoinsCollected + ", accuracy: " + Accuracy + "%";
		}
	}
}
