/*
 * Checks the device save, sign-in with its cloud merge, sharing and invites, the top list and
 * vouchers by driving the game player through scenes and reading the UI, DataStorage and
 * PlayerPrefs. Each test first calls TestGame.Start, which resets the engine and static state, so
 * tests share nothing but the server process they create. Tests that reach the network create a
 * Server first; it points GAME_SERVER at a separate process, and its using-disposal restores the
 * variable. Upload and Top call BackendManager directly, then pump the game with a short wait so
 * the reply is handled before the test reads it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using BonusLevel1;
using GetOffMyLawn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	/// <summary>The device save, sign-in and the cloud merge, share and invite, top players and the voucher, against the server stand-in.</summary>
	public class SaveCloudTests
	{
		/// <summary>The sample profile's user (stubs/Plugins/fb_profile.json).</summary>
		const string Me = "100000000000001";

		/// <summary>The shooting gallery's level: the one whose score is saved, compared and ranked.</summary>
		static int Level { get { return DataStorage.Instance.CurrentLevel; } }

		/// <summary>
		/// Reads and writes DataStorage in memory; the prefs file changes only when
		/// SaveManager.Save runs, as the restart and merge tests do.
		/// </summary>
		static int Best { get { return DataStorage.Instance.SavedScores[Level]; } set { DataStorage.Instance.SavedScores[Level] = value; } }

		static int Coins { get { return DataStorage.Instance.SavedShop.Coins.NumOfItems; } set { DataStorage.Instance.SavedShop.Coins.NumOfItems = value; } }

		static string Text(string name) { return Find<Text>(name).text; }

		static string Text(string parent, string path) { return Find<Transform>(parent).Find(path).GetComponent<Text>().text; }

		/// <summary>
		/// Builds the enum member name from the level, so level 3 gives Score_level_3; Enum.Parse
		/// throws if the enum has no such member.
		/// </summary>
		static EnumKeys ScoreKey { get { return (EnumKeys)Enum.Parse(typeof(EnumKeys), "Score_level_" + Level); } }

		/// <summary>
		/// Only a name: the file is not created here, so a scene started on it begins as a new
		/// profile rather than the stocked one.
		/// </summary>
		static string TempFile() { return Path.Combine(Path.GetTempPath(), "savecloud-" + Guid.NewGuid() + ".json"); }

		/// <summary>The server stand-in as its own process on a free loopback port, its data in a temp folder; GAME_SERVER points at it until Dispose.</summary>
		sealed class Server : IDisposable
		{
			/// <summary>
			/// Captured before the constructor runs so Dispose can put the variable back, or remove
			/// it if it was unset.
			/// </summary>
			readonly string before = Environment.GetEnvironmentVariable("GAME_SERVER");
			readonly DirectoryInfo folder = Directory.CreateTempSubdirectory("gameserver-");
			readonly Process process;

			public Server()
			{
				// Port 0 makes the OS pick a free port; the listener is stopped again so the
				// server process can bind that port.
				var free = new TcpListener(IPAddress.Loopback, 0);
				free.Start();
				int port = ((IPEndPoint)free.LocalEndpoint).Port;
				free.Stop();
				var info = new ProcessStartInfo("dotnet") { RedirectStandardOutput = true };
				info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "GameServer.dll"));
				info.ArgumentList.Add(port.ToString());
				info.Environment["GAME_SERVER_DATA"] = Path.Combine(folder.FullName, "data.json");
				process = Process.Start(info);
				process.StandardOutput.ReadLine(); // "Game server on ..." once it listens
				// Drains the rest of the output in the background so the child never blocks on a
				// full pipe; the task is not awaited.
				process.StandardOutput.BaseStream.CopyToAsync(Stream.Null);
				Environment.SetEnvironmentVariable("GAME_SERVER", "http://127.0.0.1:" + port);
			}

			/// <summary>Ends the server; GAME_SERVER still names its port, where nothing answers now.</summary>
			public void Stop()
			{
				// Stop may run twice (a test's explicit Stop, then Dispose), so Kill is skipped
				// once the process has ended.
				if (!process.HasExited)
					process.Kill();
				process.WaitForExit();
			}

			public void Dispose()
			{
				// The process is ended before its data folder is deleted, and the variable is
				// restored last.
				Stop();
				folder.Delete(true);
				Environment.SetEnvironmentVariable("GAME_SERVER", before);
			}
		}

		/// <summary>Settings, the Facebook button, OK in the sign-in window; then the server's answers come in.</summary>
		static void SignInFromSettings()
		{
			// The waits let each window open and the server's answers arrive before the next
			// click.
			Run("wait 1", "click btn_settings", "wait 1", "click btn_facebook", "wait 0.5", "click btn_ok", "wait 0.5");
		}

		/// <summary>A save slot of the account with that best score and coins, as the game serializes it.</summary>
		static string Slot(string id, int best, int coins)
		{
			// Writes through SaveManager.Set with the same keys the game reads back, so a merge
			// treats this as a real device copy.
			var slot = new SaveSlot();
			SaveManager.Instance.Set(slot, EnumKeys.Identity_social_id, id);
			SaveManager.Instance.Set(slot, ScoreKey, best);
			SaveManager.Instance.Set(slot, EnumKeys.Coins_num_of_items, coins);
			return Utils.Serialize(slot);
		}

		/// <summary>Stores a player's save and score on the server through BackendManager.</summary>
		static void Upload(string id, string name, int best, int coins = 0)
		{
			// The email is built from the id; the level and best score go along so the server can
			// rank them.
			BackendManager.Instance.Save(id, name, id + "@example.com", Slot(id, best, coins), Level, best);
			Run("wait 0.1");
		}

		/// <summary>The server's top list for the level, asked through BackendManager.</summary>
		static List<DataStorage.TopPlayer> Top()
		{
			List<DataStorage.TopPlayer> top = null;
			// The handler is removed after the wait so repeated calls don't pile up handlers; the
			// result stays null if no answer came within 0.1 seconds.
			BackendManager.RequestTopCallback got = list => top = list;
			BackendManager.Instance.OnRequestTopCallback += got;
			BackendManager.Instance.RequestTop(Level, 10);
			Run("wait 0.1");
			BackendManager.Instance.OnRequestTopCallback -= got;
			return top;
		}

		[Fact]
		public void DeviceSaveKeepsPurchasesAndTheBestScoreAcrossRestarts()
		{
			// A new profile, not the stocked one, so the defaults can be checked: no coins, 3
			// BobbaSanity, score 0, SocialID Unknown.
			string prefs = TempFile();
			Start("3_shop", prefs);
			Run("wait 0.5");
			Assert.Equal((0, 3, 0, "Unknown"), (Coins, DataStorage.Instance.SavedShop.BobbaSanity.NumOfItems, Best, DataStorage.Instance.SavedIdentity.SocialID));

			// Of 300 coins, the upgrade and ammo purchases leave 150, which the restart checks.
			Coins = 300;
			Run("click tab_weapons", "click btn_upgrade_uzzi", "wait 0.5", "click btn_ammo_uzzi", "wait 0.5");
			Best = 42;
			SaveManager.Instance.Save();
			Assert.Contains("Uzzi_upgrade_level", File.ReadAllText(prefs));

			// Same prefs file: the second start reads what Save wrote to disk.
			Start("3_shop", prefs);
			Run("wait 0.5", "click tab_weapons");
			Assert.Equal("x150", Text("txt_coins"));
			Assert.Equal(1, DataStorage.Instance.SavedArmory.Uzzi.UpgradeLevel);
			Assert.Equal("Current ammo: 50", Text("card_uzzi", "ammo/txt_ammo_count"));
			Assert.Equal(42, Best);
		}

		[Fact]
		public void SignInUploadsTheLocalSaveAndAnotherDeviceTakesTheCloudCopy()
		{
			// No prefs file, so a stocked profile; signing in uploads Best 5, leaving one top
			// entry.
			using var server = new Server();
			Start("1_main");
			Best = 5;
			SignInFromSettings();
			Identity me = DataStorage.Instance.SavedIdentity;
			Assert.Equal((Me, "Alex Green", "alex.green@example.com"), (me.SocialID, me.Name, me.Email));
			Assert.Equal(new[] { "100000000000002", "100000000000003" }, me.FriendsIDs);
			Assert.Equal("Alex Green|5", Top().Select(p => p.name + "|" + p.score).Single());

			// A second start with a new profile plays another device: score 0 until sign-in brings
			// the cloud copy's 5 into memory and into PlayerPrefs.
			Start("1_main");
			Assert.Equal(0, Best);
			SignInFromSettings();
			Assert.Equal((Me, 5), (DataStorage.Instance.SavedIdentity.SocialID, Best));
			Assert.Contains("\"Score_level_" + Level + "\":5", PlayerPrefs.GetString("Saves"));
		}

		[Fact]
		public void FacebookButtonOfTheBonusRoundSignsInAndOutSwappingItsSprite()
		{
			using var server = new Server();
			Start("6_bonus");
			Run("wait 1.2", "click btn_close");
			UIScreenMenu menu = Find<UIScreenMenu>("menu");
			Image button = Find<Image>("btn_facebook");
			Run("click btn_facebook", "wait 0.2");
			Assert.True(SocialManager.Instance.IsAuthenticated);
			Assert.Equal(Me, DataStorage.Instance.SavedIdentity.SocialID);
			// Signed in shows btnDisable; signing out swaps back to btnEnable.
			Assert.Same(menu.btnDisable, button.sprite);
			Run("click btn_facebook", "wait 0.2");
			Assert.False(SocialManager.Instance.IsAuthenticated);
			Assert.Same(menu.btnEnable, button.sprite);
		}

		[Fact]
		public void ShareFromTheEndScreenSignsInFirstAndChallengeInvitesTheFriends()
		{
			using var server = new Server();
			Start("6_bonus");
			Run("wait 1.2", "click btn_close", "click btn_play", "wait 1.2");
			// The taps play the round to its end screen and btn_no leaves the player signed out;
			// the score stays 0, as the feed text shows.
			for (int i = 0; i < 5; i++)
				Run("tap 640 690");
			Run("click btn_no", "wait 0.5");
			Assert.False(SocialManager.Instance.IsAuthenticated);
			// A second tap before the sign-in answers still shares once, and so does a later sign-in.
			Run("click btn_share", "click btn_share", "wait 0.2");
			Assert.True(SocialManager.Instance.IsAuthenticated);
			// Single requires exactly one feed line despite the double tap.
			Assert.Contains("[fb] feed: " + TextManager.Instance.fb_FEED_LINK_NAME1 + " | ", Log.Single(l => l.StartsWith("[fb] feed")));
			Assert.Contains(TextManager.Instance.fb_FEED_LINK_DESCRIPTION1.Replace("|X|", "0"), Log.Single(l => l.StartsWith("[fb] feed")));
			SocialManager.Instance.Logout();
			Run("click btn_challenge", "click btn_challenge", "wait 0.2");
			Assert.Equal("[fb] app request to [\"100000000000002\",\"100000000000003\"]: " + TextManager.Instance.fb_INVITE_MESSAGE1, Log.Single(l => l.StartsWith("[fb] app")));
			Assert.Single(Log.Where(l => l.StartsWith("[fb] feed")));
		}

		[Fact]
		public void TopListsTheServersBestWithLongNamesCutThenThePlayerWindowAndWithoutServerTheCheckConnectionText()
		{
			using var server = new Server();
			Start("6_bonus");
			// The uploads test ranking and dedup: Lee's later 5 does not replace the 10, and the
			// 20-character name is cut to 13 characters plus dots.
			Upload("1", "Kim", 30);
			Upload("2", "Bartholomew Longname", 50);
			Upload("3", "Lee", 10);
			Upload("3", "Lee", 5);
			// The local 20 would rank third among 50, 30 and 10; since the player is not signed
			// in, the window asks to log in and shows no name.
			Best = 20;
			Run("wait 1.2", "click btn_close", "click btn_top", "wait 0.2");
			string[] shown = Enumerable.Range(1, 3).Select(i => Text("item" + i, "txt_num") + " " + Text("item" + i, "txt_name") + " " + Text("item" + i, "txt_score")).ToArray();
			Assert.Equal(new[] { "1. Bartholomew L... 50", "2. Kim 30", "3. Lee 10" }, shown);
			Assert.False(Find<Transform>("content_all").Find("item4").gameObject.activeSelf);
			Assert.Equal(TextManager.Instance.label_YOUR_POSITION + " 3", Text("txt_pos"));
			Assert.Equal(TextManager.Instance.label_YOUR_SCORE + " 20", Text("txt_score"));
			Assert.Equal(TextManager.Instance.msg_LOGIN_TO_BE_IN_TOP, Text("txt_msg"));
			Assert.Equal("", Text("val_name"));

			// GAME_SERVER still names the dead port, so both loaders fall back to the
			// check-connection text.
			server.Stop();
			Run("click btn_close_top", "wait 0.5", "click btn_top", "wait 0.2");
			Assert.Equal(TextManager.Instance.msg_CHECK_CONNECTION, Text("loader_top", "txt"));
			Assert.Equal(TextManager.Instance.msg_CHECK_CONNECTION, Text("loader_player", "txt"));
		}

		[Fact]
		public void VoucherShowsTheServersAnswerForAListedAndAnUnknownCode()
		{
			using var server = new Server();
			Start("0_intro");
			// The server's answer replaces the input field's text.
			Run("type input_voucher LAWN-2015", "click btn_voucher");
			Assert.Equal("Voucher accepted: LAWN-2015", Find<InputField>("input_voucher").text);
			Run("type input_voucher NO-SUCH-CODE", "click btn_voucher");
			Assert.Equal("Unknown voucher: NO-SUCH-CODE", Find<InputField>("input_voucher").text);
		}

		[Fact]
		public void SlotValuesAreKeptPerTypeAndOtherTypesAreDropped()
		{
			Start("1_main");
			SaveManager s = SaveManager.Instance;
			var slot = new SaveSlot();
			s.Set(slot, EnumKeys.Identity_name, "Ann");
			// Setting a key again overwrites it, so 7 becomes 8.
			s.Set(slot, EnumKeys.Coins_num_of_items, 7);
			s.Set(slot, EnumKeys.Coins_num_of_items, 8);
			s.Set(slot, EnumKeys.Pills_num_of_items, 1.5f);
			s.Set(slot, EnumKeys.Coins_was_showed, true);
			// A long and a null are not stored, and reading a key through the wrong type gives the
			// default; four values remain: string, int, float and bool.
			s.Set(slot, EnumKeys.Dog_was_showed, 2L);
			s.Set(slot, EnumKeys.Identity_email, null);
			Assert.Equal(("Ann", 8, 1.5f, true), (s.GetString(slot, EnumKeys.Identity_name, "-"), s.GetInt(slot, EnumKeys.Coins_num_of_items, 0),
				s.GetFloat(slot, EnumKeys.Pills_num_of_items, 0f), s.GetBool(slot, EnumKeys.Coins_was_showed, false)));
			Assert.Equal((0, "-", false), (s.GetInt(slot, EnumKeys.Identity_name, 0), s.GetString(slot, EnumKeys.Identity_email, "-"),
				s.GetBool(slot, EnumKeys.Dog_was_showed, false)));
			Assert.Equal(4, slot.stringDictionary.Count + slot.intDictionary.Count + slot.floatDictionary.Count + slot.boolDictionary.Count);
		}

		[Fact]
		public void MergeTakesAnotherAccountsCopyElseTheBetterScoreAndSavesTheWinnerOnBothSides()
		{
			using var server = new Server();
			// Coins travel with the winning copy: the cloud copy has 700 and the local one 100.
			foreach ((string local, int localBest, int cloudBest, int best, int coins) in new[]
			{
				("another", 50, 20, 20, 700), // another account's copy replaces the local one
				(Me, 10, 20, 20, 700),        // same account: the cloud's better score wins
				(Me, 30, 20, 30, 100),        // same account: the local copy's better score stays
			})
			{
				// One server across all cases; each iteration restarts on a stocked profile and
				// uploads the cloud copy again.
				Start("1_main");
				Upload(Me, "Alex Green", cloudBest, 700);
				DataStorage.Instance.SavedIdentity.SocialID = local;
				Best = localBest;
				Coins = 100;
				SaveManager.Instance.Save();
				SignInFromSettings();
				Assert.Equal((best, coins, Me), (Best, Coins, DataStorage.Instance.SavedIdentity.SocialID));
				SaveSlot kept = Utils.Deserialize<SaveSlot>(PlayerPrefs.GetString("Saves"));
				Assert.Equal((best, coins), (SaveManager.Instance.GetInt(kept, ScoreKey, 0), SaveManager.Instance.GetInt(kept, EnumKeys.Coins_num_of_items, 0)));
			}
			// Same id each time, so a single entry; its 30 comes from the last case's local copy,
			// which proves the winner was uploaded.
			Assert.Equal(30, Top().Single().score);
		}

		[Fact]
		public void TopNamesOfSixteenOrMoreAreCutToThirteenAndDots()
		{
			Start("6_bonus");
			UITopPlayerItem item = Engine.SceneObjects().First(g => g.name == "item1").GetComponent<UITopPlayerItem>();
			string[] names = { "Fifteen chars!!", "Sixteen chars!!!" };
			// Fifteen characters are kept; sixteen become the first 13 plus three dots.
			Assert.Equal(new[] { "Fifteen chars!!", "Sixteen chars..." }, names.Select(n =>
			{
				item.Set(1, null, n, 0);
				return item.txtName.text;
			}));
		}
	}
}
