/*
 * Checks that the game's data files load: the language texts read when the text manager component
 * is added, and the level and stat data read by the XML manager, including number parsing under a
 * culture that writes a comma.
 */
using System.Globalization;
using System.Linq;
using GetOffMyLawn;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
	public class DataFilesTests
	{
		[Fact]
		public void TextManagerLoadsEverySectionOfTheLanguageFile()
		{
			Engine.Reset();
			// Instance is cleared first, so the non-null check below can only pass if adding the
			// component sets it again.
			Zalmera.TextManager.Instance = null;
			var go = new GameObject("TextManager");
			go.AddComponent<Zalmera.TextManager>();

			Zalmera.TextManager t = Zalmera.TextManager.Instance;
			Assert.NotNull(t);
			Assert.False(string.IsNullOrEmpty(t.label_PLAY));
			// Texts with several parts are kept joined by '|': the winner message has three parts,
			// and the others checked here have two each.
			Assert.Equal(3, t.msg_WINNER.Split('|').Length);
			Assert.Equal(2, t.description_TIMED_BOMB.Split('|').Length);
			Assert.Equal(2, t.generics_LIST[0].Split('|').Length);
			Assert.Equal(2, t.bundle_ITEM_3.Split('|').Length);
			Assert.False(string.IsNullOrEmpty(t.fb_INVITE_MESSAGE1));
		}

		[Fact]
		public void XMLManagerBuildsWeekOneAndReadsStats()
		{
			Engine.Reset();
			Level level = XMLManager.BuildLevelFromXML(new CheckPoint { Week = 1, Day = 1, TimeOfDay = 1 });

			Assert.True(level.Waves.Count > 1);
			// The first wave of week 1 has no delay (null), while the next one carries 15.
			Assert.Null(level.Waves[0].delay);
			Assert.Equal(15, level.Waves[1].delay);
			Assert.Equal("Policeman", level.Waves[0].clusters[0].mobs[0].EnemyType);
			Assert.Equal(2, level.Waves[0].clusters[0].mobs[0].Count);
			Assert.Equal(100, level.CoinPrize);
			Assert.Equal(1000f, XMLManager.ReadStats("Buldozer").Life);
			// The file's decimal point is read the same under a culture that writes a comma.
			CultureInfo culture = CultureInfo.CurrentCulture;
			CultureInfo.CurrentCulture = new CultureInfo("de-DE");
			try { Assert.Equal(0.9f, XMLManager.ReadStats("Milkman").Speed); }
			finally { CultureInfo.CurrentCulture = culture; }
		}
	}
}
