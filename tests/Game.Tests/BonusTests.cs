/*
 * Drives the shooting gallery scene and the coin catch scene with TestGame's scripted commands
 * (waits, clicks, taps, keys) and checks what is shown, logged and stored. The helpers build on
 * each other: Play gets past the menu, Highest picks the topmost dummy, TapDummy waits for it to
 * rise and taps it, and Miss taps a fixed screen point that these tests treat as empty ground.
 * Some tests call TargetManager, DataManager and AdsManager directly to pin their arithmetic
 * without timing, and some read private fields of Coin and BonusLevelManager by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using BonusLevel1;
using GetOffMyLawn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;

namespace Game.Tests
{
	/// <summary>The shooting gallery (6_bonus) and the coin catch (bonus_coins).</summary>
	public class BonusTests
	{
		static string Text(string name) { return TestGame.Find<Text>(name).text; }

		/// <summary>
		/// False both when no object has this name and when it is inactive, so an assert on its
		/// negation does not prove the object exists.
		/// </summary>
		static bool Shown(string name) { return Engine.SceneObjects().Any(g => g.name == name && g.activeInHierarchy); }

		/// <summary>
		/// World units are scaled by 100 and rounded with invariant culture, e.g. (1.234, 2.9)
		/// becomes "tap 123 290".
		/// </summary>
		static void Tap(Vector3 world) { TestGame.Run(FormattableString.Invariant($"tap {world.x * 100:0} {world.y * 100:0}")); }

		/// <summary>The menu, the announcement closed, Play: the mission has started and the first dummy rises.</summary>
		static void Play(string prefs = null)
		{
			TestGame.Start("6_bonus", prefs);
			TestGame.Run("wait 1.2", "click btn_close", "click btn_play", "wait 1.2");
		}

		static Transform Highest()
		{
			// Targets are ordered by world y and the last one is the highest; Last throws if the
			// manager has no targets.
			return TestGame.Find<TargetManager>("TargetManager").targets.Select(t => t.transform).OrderBy(t => t.position.y).Last();
		}

		/// <summary>Waits until a dummy is up and taps it.</summary>
		static void TapDummy()
		{
			// Polls in 0.1 s steps for at most 4 s until the top dummy reaches y 2.9, and taps it
			// whether or not it got there.
			for (int i = 0; i < 40 && Highest().position.y < 2.9f; i++)
				TestGame.Run("wait 0.1");
			Tap(Highest().position);
		}

		static void Miss(int times)
		{
			for (int i = 0; i < times; i++)
				TestGame.Run("tap 640 690");
		}

		[Fact]
		public void MenuFadesInAndTheAnnouncementLeadsToTheTutorialOnTheFirstStartOnly()
		{
			// A new temp file per run, so the first-start announcement and tutorial show, and the
			// second Start reads what this one saved.
			string prefs = Path.Combine(Path.GetTempPath(), "bonus-" + Guid.NewGuid() + ".json");
			TestGame.Start("6_bonus", prefs);
			Assert.Equal(1f, TestGame.Find<Image>("fader").fillAmount);
			TestGame.Run("wait 1.2");
			string announced = "\"" + TextManager.Instance.label_ANNOUNCEMENT_1.ToUpper() + "\"";
			Assert.False(Shown("fader"));
			Assert.Contains("sound: main_menu", TestGame.Look());
			Assert.Contains(announced, TestGame.Look());

			TestGame.Run("click btn_ok", "wait 0.4");
			Assert.False(Shown("win_announced"));
			Assert.Equal(TextManager.Instance.label_TUTORIAL.ToUpper(), Text("txt_title"));
			TestGame.Run("click btn_tutorial_ok", "wait 0.4");
			Assert.False(Shown("win_tutorial") || Shown("black"));

			// Same prefs again: the announcement is not shown by itself this time, only through
			// btn_info.
			TestGame.Start("6_bonus", prefs);
			TestGame.Run("wait 1.2");
			Assert.DoesNotContain(announced, TestGame.Look());
			TestGame.Run("click btn_info", "wait 0.1");
			Assert.Contains(announced, TestGame.Look());
		}

		[Fact]
		public void TapsScoreWithTheStreakMissesCostLivesAndTheDogAddsOne()
		{
			Play();
			Assert.False(Shown("btn_play"));
			// Coins and lives read "x" coins and lost/total lives.
			Assert.Equal("x0", Text("txt_coins"));
			Assert.Equal("0/5", Text("txt_lives"));
			TapDummy();
			TapDummy();
			// The streak makes each tap worth one more than the last: 1 + 2 gives x3, and "+2"
			// shows the latest gain.
			Assert.Equal("x3", Text("txt_coins"));
			Assert.Equal("+2", Text("txt_plus"));

			// The fixed miss point and the tap at 100,600 each cost a life; the next tap is back
			// to "+1", so 3 + 1 + 2 + 3 gives x9.
			TestGame.Run("tap 640 690", "tap 100 600");
			Assert.Equal("2/5", Text("txt_lives"));
			TapDummy();
			Assert.Equal("+1", Text("txt_plus"));
			TapDummy();
			TapDummy();
			Assert.Equal("x9", Text("txt_coins"));

			TestGame.Run("wait 0.5");
			Tap(TestGame.Find<Transform>("head").position);
			// Tapping the dog's head raises the total lives from 5 to 6.
			Assert.Equal("2/6", Text("txt_lives"));
		}

		[Fact]
		public void LosingOffersTheAdOnceThenTheEndScreenShowsAndSavesANewBest()
		{
			string prefs = Path.Combine(Path.GetTempPath(), "bonus-" + Guid.NewGuid() + ".json");
			Play(prefs);
			TapDummy();
			// One hit, then five misses use up the lives and stop play with the ad offer.
			Miss(5);
			Assert.True(DataManager.Instance.Stop);
			Assert.True(Shown("win_extra_misses"));
			TestGame.Run("click btn_yes", "wait 0.4");
			Assert.False(Shown("win_extra_misses"));
			TestGame.Run("click btn_close_ad", "click btn_close_ad", "wait 1.05");
			Assert.Equal("2", Text("txt_counter"));
			TestGame.Run("wait 3");
			Assert.False(DataManager.Instance.Stop || Shown("black") || Shown("win_ads"));
			// The watched ad adds five lives, giving 5 lost of 10.
			Assert.Equal("5/10", Text("txt_lives"));

			Miss(5);
			TestGame.Run("wait 0.1");
			// The second loss gets no offer; the end screen shows 1 hit of 11 taps, accuracy 9%
			// and score 2.
			Assert.False(Shown("win_extra_misses"));
			Assert.Equal(TextManager.Instance.label_HIGHSCORE, Text("txt_title"));
			Assert.EndsWith(" 1/11", Text("txt_taps"));
			Assert.EndsWith(" 9%", Text("txt_accuracy"));
			Assert.EndsWith(" 2", Text("txt_score"));

			TestGame.Start("6_bonus", prefs);
			// The new best was written to the prefs file and is read back on reload.
			Assert.Equal(2, DataStorage.Instance.SavedScores[DataStorage.Instance.CurrentLevel]);
		}

		[Fact]
		public void PauseStopsTimeAndSoundsRetryRestartsAndFinishReturnsToTheMenu()
		{
			Play();
			Transform dummy = Highest();
			Vector3 at = dummy.position;
			TestGame.Run("click btn_pause", "wait 1");
			Assert.Equal(0f, Time.timeScale);
			Assert.True(Shown("win_pause"));
			Assert.DoesNotContain("sound:", TestGame.Look());
			// With timeScale 0 the dummy has not moved and no sound is logged.
			Assert.Equal(at, dummy.position);
			TestGame.Run("click btn_pause_no");
			Assert.Equal(1f, Time.timeScale);
			Assert.False(DataManager.Instance.Stop);

			// Escape pauses like the pause button; btn_pause_yes then stops the match and returns
			// to the menu.
			TestGame.Run("key Escape");
			Assert.Equal(0f, Time.timeScale);
			TestGame.Run("click btn_pause_yes", "wait 1");
			Assert.Equal(1f, Time.timeScale);
			Assert.True(DataManager.Instance.Stop);
			Assert.True(Shown("btn_play"));
			Assert.False(Shown("txt_coins"));

			TestGame.Run("click btn_play", "wait 1.2");
			Miss(5);
			// btn_no declines the ad, and retry starts again at 0/5.
			TestGame.Run("click btn_no", "click btn_retry", "wait 1.2");
			Assert.Equal("0/5", Text("txt_lives"));
			Miss(5);
			Assert.True(Shown("win_extra_misses"));
			TestGame.Run("click btn_no", "click btn_finish", "wait 1");
			Assert.True(Shown("btn_play"));
			Assert.False(Shown("win_end"));

			// The menu music fading to silence while the next background fades in: only the old one stops.
			SoundManager.Instance.Fade(SoundManager.SoundType.Background, "main_menu", 0f, 0.5f);
			SoundManager.Instance.Play(SoundManager.SoundType.Background, "ingame", 0.3f, true, true);
			TestGame.Run("wait 1");
			AudioSource playing = Assert.Single(SoundManager.Instance.GetComponentsInChildren<AudioSource>().Where(s => s.isPlaying));
			Assert.Equal(("ingame", 0.3f), (playing.clip.name, playing.volume));
		}

		[Fact]
		public void QuitFadesAndQuits()
		{
			// The fader shows at 0.2 s with no quit yet; by 0.5 s the log holds the quit.
			TestGame.Start("6_bonus");
			TestGame.Run("wait 1.2", "click btn_close", "click btn_quit", "wait 0.2");
			Assert.True(Shown("fader"));
			Assert.False(Engine.QuitRequested);
			TestGame.Run("wait 0.3");
			Assert.Contains("[quit]", TestGame.Log);
		}

		[Fact]
		public void CoinCatchCollectsTappedCoinsCountsMissesAndPrintsTheAccuracy()
		{
			// Loaded twice: the coins count once, by the manager of the scene shown.
			TestGame.Start("bonus_coins");
			TestGame.Run("load bonus_coins");
			int taps = 0, misses = 0;
			EventDispatcher.OnCoinTap += n => taps++;
			// Coins still in flight land after the round has printed its score: those are not counted.
			EventDispatcher.OnCoinMiss += (p, overlay) => misses += TestGame.Log.Any(l => l.StartsWith("Coins collected")) ? 0 : 1;
			// Each round taps the active coin whose private coins field is smallest.
			FieldInfo value = typeof(Coin).GetField("coins", BindingFlags.Instance | BindingFlags.NonPublic);
			for (int i = 0; i < 2; i++)
			{
				TestGame.Run("wait 1");
				Tap(Engine.SceneObjects().Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Coin>()).Where(c => c != null)
					.OrderBy(c => (int)value.GetValue(c)).First().transform.position);
			}
			// The two taps bring three coins in total.
			Assert.Equal(3, BonusLevel2Score.Instance.CoinsCollected);
			// One tap on empty ground counts as a single miss.
			TestGame.Run("tap 640 700");
			Assert.Equal(1, misses);

			TestGame.Run("wait 30");
			Assert.True(misses >= 5);
			// The expected accuracy is taps over taps plus misses, truncated to a whole percent by
			// the int cast.
			Assert.Contains($"Coins collected: 3, accuracy: {(int)((float)taps / (taps + misses) * 100f)}%", TestGame.Log);
		}

		[Fact]
		public void DataManagerAccuracyScoreAndDogRule()
		{
			Engine.Reset();
			DataManager d = new GameObject("data").AddComponent<DataManager>();
			d.DefaultNumOfLives = 5;
			d.TotalTargetsBeforeShowDog = 5;
			d.Coins = 9;
			d.ConsecutiveTaps = 3;
			d.Reset();
			// Reset sets coins to 0, lives to DefaultNumOfLives and clears Stop, while the streak
			// stays at 3.
			Assert.Equal((0, 5, 3, false), (d.Coins, d.Lives, d.ConsecutiveTaps, d.Stop));

			d.Coins = 10;
			d.TotalTaps = 7;
			d.LostLives = 2;
			// Accuracy follows taps and lost lives: 7 taps with 2 lost give 71, and 3 with 1 lost
			// give 67. With 10 coins the score runs from 20 at accuracy 0 to 40 at accuracy 100.
			Assert.Equal(71, d.Accuracy);
			Assert.Equal(34, d.Score);
			d.LostLives = 0;
			Assert.Equal(40, d.Score);
			d.TotalTaps = 3;
			d.LostLives = 1;
			Assert.Equal(67, d.Accuracy);
			d.TotalTaps = 0;
			d.LostLives = 0;
			Assert.Equal((0, 20), (d.Accuracy, d.Score));

			// With the dog threshold at 5, target taps 0, 5 and 10 allow the dog, but 4 does not.
			Assert.Equal(new[] { true, false, true, true }, new[] { 0, 4, 5, 10 }.Select(n => { d.TargetTaps = n; return d.CanShowTheDog; }));
		}

		[Fact]
		public void StreakLivesAndTheAdRulesOfTheTargetManager()
		{
			Play();
			TargetManager tm = TestGame.Find<TargetManager>("TargetManager");
			DataManager d = DataManager.Instance;
			int finished = 0;
			EventDispatcher.GetInstance().OnMatchFinished += () => finished++;
			tm.HitTargetDummy(1, Vector3.zero);
			tm.HitTargetDummy(1, Vector3.zero);
			tm.HitTargetDog(Vector3.zero);
			tm.HitTargetDummy(1, Vector3.zero);
			// Two dummies, the dog and another dummy: the dog adds a life but not a target tap.
			Assert.Equal((7, 6, 4, 3), (d.Coins, d.Lives, d.ConsecutiveTaps, d.TargetTaps));

			for (int i = 0; i < 6; i++)
				tm.HitNonTarget();
			// Six misses reset the streak, bring total taps to 10, finish the match once and stop
			// play; a seventh changes none of these.
			Assert.Equal((0, 6, 10, 1), (d.ConsecutiveTaps, d.LostLives, d.TotalTaps, finished));
			Assert.True(d.Stop);
			tm.HitNonTarget();
			Assert.Equal((6, 10, 1), (d.LostLives, d.TotalTaps, finished));

			// A skipped ad leaves the lives as they are and finishes the match again; a finished
			// ad adds five lives.
			AdsManager.Instance.AdClosed(AdsManager.AdFinishedState.Skipped);
			Assert.Equal((6, 2), (d.Lives, finished));
			AdsManager.Instance.AdClosed(AdsManager.AdFinishedState.Finished);
			Assert.Equal(11, d.Lives);
		}

		[Fact]
		public void PaceShrinksByThePercentageUntilTheFirstThresholdThenDropsToTheSecond()
		{
			Play();
			TargetManager tm = TestGame.Find<TargetManager>("TargetManager");
			Assert.Equal(1f, tm.delayBetweenDummyTarget);
			for (int i = 0; i < 9; i++)
				tm.NewDummyTarget();
			// Each new dummy multiplies the delay by 0.95, so nine of them give about 0.630.
			Assert.Equal(Math.Pow(0.95, 9), tm.delayBetweenDummyTarget, 4);
			Assert.DoesNotContain("ydelay", TestGame.Log);
			tm.NewDummyTarget();
			tm.NewDummyTarget();
			// The next steps would go below the first threshold, so the delay drops to 0.6 and
			// "ydelay" is logged once; after 10 s more it is 0.45.
			Assert.Equal(0.6f, tm.delayBetweenDummyTarget);
			Assert.Single(TestGame.Log, "ydelay");
			TestGame.Run("wait 10.1");
			Assert.Equal(0.45f, tm.delayBetweenDummyTarget);

			DataManager.Instance.Stop = true;
			tm.delayBetweenDummyTarget = 1f;
			// While play is stopped, a new dummy leaves the delay unchanged.
			tm.NewDummyTarget();
			Assert.Equal(1f, tm.delayBetweenDummyTarget);
		}

		[Fact]
		public void CoinIntervalShrinksByThePercentageAndUntappedCoinsEndTheRoundAtZeroAccuracy()
		{
			TestGame.Start("bonus_coins");
			BonusLevelManager m = TestGame.Find<BonusLevelManager>("BonusLevelManager");
			FieldInfo interval = typeof(BonusLevelManager).GetField("interval", BindingFlags.Instance | BindingFlags.NonPublic);
			Assert.Equal(1.5f, (float)interval.GetValue(m));
			TestGame.Run("wait 1.6");
			// Each coin shrinks the interval by 5%: 1.5 becomes 1.425, then 1.35375.
			Assert.Equal(1.425f, (float)interval.GetValue(m), 4);
			TestGame.Run("wait 1.4");
			Assert.Equal(1.35375f, (float)interval.GetValue(m), 4);
			TestGame.Run("wait 30");
			Assert.Contains("Coins collected: 0, accuracy: 0%", TestGame.Log);
		}
	}
}
