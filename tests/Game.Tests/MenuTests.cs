/*
 * Drives the menu scenes through the test player. Each test starts one scene, issues click, key,
 * wait and load commands, and checks visible objects, texts, colors and the log. A scene change
 * shows up as a "[load] name" entry in that log. The shop tests set the saved coin count directly
 * and read each card's texts by path, so every purchase can be checked against the saved shop and
 * armory. The map test registers an empty 4_ingame so its level button can be followed without
 * building the level.
 */
using System.Linq;
using UIShop;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using Zalmera;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	/// <summary>The menu scenes (intro, main, settings, map, shop, gifts) built by the player and driven by its commands.</summary>
	public class MenuTests
	{
		static bool Shown(string name) { return GameObject.Find(name) != null; }

		/// <summary>A text of an item's card in the shop, by its path under the card ("ammo/txt_ammo_count").</summary>
		static string Card(string item, string path) { return Find<Transform>("card_" + item).Find(path).GetComponent<Text>().text; }

		/// <summary>
		/// Reads and writes the coins in the saved shop, which the shop screen shows as "x"
		/// followed by the count.
		/// </summary>
		static int Coins { get { return DataStorage.Instance.SavedShop.Coins.NumOfItems; } set { DataStorage.Instance.SavedShop.Coins.NumOfItems = value; } }

		/// <summary>The shop after its fade, on the weapons tab, with that many coins.</summary>
		static void ShopOnWeapons(int coins)
		{
			Start("3_shop");
			Run("wait 0.5");
			Coins = coins;
			// Coins are set after the half-second fade and before the tab switch, so the weapon
			// cards are filled with the new amount.
			Run("click tab_weapons");
		}

		[Fact]
		public void IntroFadesInAndSkipLoadsMain()
		{
			Start("0_intro");
			Assert.Contains("fader [image rgba(0,0,0,1)]", Look());
			Run("wait 0.5");
			Assert.False(Shown("fader"));
			Run("click btn_skip", "wait 0.1");
			// Skip starts a filling fade, and main is loaded within 0.4 s of the click.
			Assert.Contains("fader [image fill", Look());
			Run("wait 0.3");
			Assert.Contains("[load] 1_main", Log);
		}

		[Fact]
		public void MainMenuPlayShopSettingsBackAndQuit()
		{
			Start("1_main");
			Run("wait 1", "click btn_settings", "wait 1");
			Assert.True(Shown("screen_settings") && !Shown("screen_main"));
			// Escape returns from settings to main, with each screen replacing the other.
			Run("key Escape", "wait 1");
			Assert.True(Shown("screen_main") && !Shown("screen_settings"));
			Run("click btn_play", "wait 0.5");
			Assert.Equal("[load] 2_map", Log.Last());
			Run("load 1_main", "wait 1", "click btn_shop", "wait 0.5");
			Assert.Equal("[load] 3_shop", Log.Last());
			Run("load 1_main", "wait 1", "click btn_quit", "wait 0.5");
			// Quit is delayed: half a second after the click nothing is requested yet, and after
			// another half second it is requested and logged.
			Assert.False(Engine.QuitRequested);
			Run("wait 0.5");
			Assert.True(Engine.QuitRequested);
			Assert.Equal("[quit]", Log.Last());
		}

		[Fact]
		public void SettingsSoundFacebookAndAchievements()
		{
			Start("1_main");
			// The settings screen of the menu loaded before is gone and no longer hears the sign-in.
			Run("wait 1", "click btn_settings", "wait 1", "load 1_main", "wait 1", "click btn_settings", "wait 1", "click btn_sound");
			// The sound button toggles mute, and img_x shows while muted.
			Assert.True(SoundManager.Instance.Mute);
			Assert.True(Shown("img_x"));
			Run("click btn_sound");
			Assert.False(SoundManager.Instance.Mute || Shown("img_x"));

			Run("click btn_facebook", "wait 0.5");
			// The first tap shows the sign-in message. Ok then starts signing in, which dims the
			// home button to alpha 0.25 until sign-in completes, saves the profile name and
			// restores the button.
			Assert.Equal(TextManager.Instance.msg_SIGNIN_FACEBOOK, Find<Text>("txt_info").text);
			Run("click btn_ok");
			Assert.Equal(0.25f, Find<Image>("btn_home").color.a);
			Run("wait 1");
			Assert.True(SocialManager.Instance.IsAuthenticated);
			Assert.Equal("Alex Green", DataStorage.Instance.SavedIdentity.Name);
			Assert.Equal(1f, Find<Image>("btn_home").color.a);
			Assert.False(Shown("win_info"));
			Assert.DoesNotContain(Log, l => l.Contains("couldn't be started"));

			Run("click btn_achievements", "wait 0.5");
			Assert.True(Shown("win_achievements") && Shown("btn_backdrop"));
			Run("click btn_backdrop", "wait 0.5");
			Assert.False(Shown("win_achievements") || Shown("btn_backdrop"));
		}

		[Fact]
		public void MapLevelWindowsHomeAndShop()
		{
			Start("2_map");
			// An empty 4_ingame entry lets the level button log its load without building the
			// level.
			Engine.Scenes["4_ingame"] = () => { };
			Run("wait 0.5", "click btn_coins", "wait 0.5");
			Assert.True(Shown("win_coins") && Shown("btn_backdrop"));
			Run("click btn_backdrop", "wait 0.5", "click btn_lives", "wait 0.5");
			// Opening the lives window closes the coins window, and the backdrop closes whichever
			// is open.
			Assert.True(Shown("win_lives") && !Shown("win_coins"));
			Run("click btn_backdrop", "wait 0.5");
			Assert.False(Shown("win_lives") || Shown("btn_backdrop"));
			Run("click btn_level", "wait 0.5");
			Assert.Equal("[load] 4_ingame", Log.Last());
			Run("load 2_map", "wait 0.5", "click btn_home", "wait 0.5");
			Assert.Equal("[load] 1_main", Log.Last());
			Run("load 2_map", "wait 0.5", "click btn_shop", "wait 0.5");
			Assert.Equal("[load] 3_shop", Log.Last());
		}

		[Fact]
		public void ShopOpensOnSpecialsAndTabsShowTheArmory()
		{
			Start("3_shop", NewProfile());
			Run("wait 0.5");
			Assert.Equal("Specials", Find<Text>("txt_tab").text);
			Assert.Equal(new[] { "Coin pouch", "Coin bag", "Coin chest" }, Enumerable.Range(0, 3).Select(i => Find<Transform>("special" + i).Find("txt_title").GetComponent<Text>().text));
			Assert.Equal("$ 3", Find<Transform>("special2").Find("txt_price").GetComponent<Text>().text);
			// A new profile starts with no coins, shown as "x0".
			Assert.Equal("x0", Find<Text>("txt_coins").text);

			Run("click tab_weapons");
			Assert.Equal("Weapons", Find<Text>("txt_tab").text);
			Assert.Equal(new Color(0.85f, 0.79f, 0.67f, 1f), Find<Image>("tab_weapons").color);
			Assert.Equal("Uzzi", Card("uzzi", "txt_name"));
			Assert.Equal("50", Card("uzzi", "ammo/txt_ammo_price"));
			Assert.Equal("100", Card("uzzi", "upgrade/txt_upgrade_price"));
			Assert.Equal("1000", Card("shotgun", "locked/txt_price_coins"));
			// The locked shotgun's icon is black, and its icon on the uzzi card is hidden.
			Assert.Equal(Color.black, Find<Image>("icon_Shotgun").color);
			Assert.False(Find<Transform>("card_uzzi").Find("icons/icon_Shotgun").gameObject.activeSelf);
			// A new profile has no ammo, no items and no dog.
			Assert.Equal("Current ammo: 0", Card("uzzi", "ammo/txt_ammo_count"));
			Assert.Equal(0, DataStorage.Instance.SavedArmory.Grenade.NumOfItems);
			Assert.False(DataStorage.Instance.SavedArmory.Dog.IsUnlocked);

			Run("click tab_explosives");
			Assert.Equal("Poison barrel", Card("poisonbarrel", "txt_name"));
			Assert.Equal("UPGRADE EXPLOSIVE", Card("poisonbarrel", "upgrade/txt_upgrade"));
			Run("click tab_defences");
			Assert.Equal("Stunner", Card("stunner", "txt_name"));
		}

		[Fact]
		public void ShopPurchasesTakeThePriceAndUpdateTheTexts()
		{
			// With 1300 coins: unlocking costs 1000, the first clip upgrade 100, the uzzi upgrade
			// 100, and 50 uzzi rounds 50, which leaves 50.
			ShopOnWeapons(1300);
			Run("click btn_unlock_shotgun", "wait 0.5");
			Assert.Equal(300, Coins);
			Assert.True(DataStorage.Instance.SavedArmory.Shotgun.IsUnlocked);
			Assert.Equal("UPGRADE CLIP", Card("shotgun", "ammo/txt_ammo"));

			Run("click btn_ammo_shotgun", "wait 0.5");
			Assert.Equal(200, Coins);
			Assert.Equal("200", Card("shotgun", "ammo/txt_ammo_price"));
			// The first clip pip turns dark red once a clip upgrade is bought.
			Assert.Equal(new Color(0.55f, 0.12f, 0.03f, 1f), Find<Transform>("card_shotgun").Find("ammo/clip_pips/pip0").GetComponent<Image>().color);

			Run("click btn_upgrade_uzzi", "wait 0.5");
			Assert.Equal(100, Coins);
			Assert.Equal(1, DataStorage.Instance.SavedArmory.Uzzi.UpgradeLevel);
			Assert.Equal("200", Card("uzzi", "upgrade/txt_upgrade_price"));

			Run("click btn_ammo_uzzi", "wait 0.5");
			Assert.Equal(50, Coins);
			Assert.Equal("Current ammo: 1049", Card("uzzi", "ammo/txt_ammo_count"));
			Assert.Equal("x50", Find<Text>("txt_coins").text);
		}

		[Fact]
		public void TooFewCoinsShowsTheBuyCoinsWindowAndTakesNothing()
		{
			ShopOnWeapons(50);
			// With 50 coins, each of these purchases opens the not-enough-coins window instead.
			// Closing it removes the window and its backdrop, and nothing is taken.
			foreach (string button in new[] { "btn_ammo_m4a1", "btn_upgrade_uzzi", "btn_unlock_shotgun" })
			{
				Run("click " + button, "wait 0.5");
				Assert.Equal(TextManager.Instance.msg_NOT_ENOUGH_COINS, Find<Text>("txt_info").text);
				Assert.True(Shown("btn_backdrop"));
				Run("click btn_close_info", "wait 0.5");
				Assert.False(Shown("win_info") || Shown("btn_backdrop"));
			}
			Assert.Equal(50, Coins);
			Assert.Equal(0, DataStorage.Instance.SavedArmory.Uzzi.UpgradeLevel);
			Assert.Equal(999, DataStorage.Instance.SavedArmory.M4A1.NumOfItems);
			Assert.False(DataStorage.Instance.SavedArmory.Shotgun.IsUnlocked);

			Run("click btn_more_shotgun", "wait 0.5");
			// The more buttons show each weapon's description in the info window.
			Assert.Equal("*SHOTGUN - Old faithful: a spread of pellets, strongest up close.", Find<Text>("txt_info").text);
			Run("click btn_more_uzzi", "wait 0.5");
			Assert.Equal("UZZI - Sprays bullets at a high rate.", Find<Text>("txt_info").text);
		}

		[Fact]
		public void UpgradesChargeEachLevelsPriceAndStopAtLevelFive()
		{
			ShopOnWeapons(3000);
			for (int i = 0; i < 5; i++)
			{
				// Each of the five upgrades costs its listed price, shown on the card before
				// buying. After level 5 the button is removed.
				Assert.Equal(Constants.M4A1_DAMAGE_UPGRADES[i].ToString(), Card("m4a1", "upgrade/txt_upgrade_price"));
				Run("click btn_upgrade_m4a1", "wait 0.5");
			}
			Assert.Equal(3000 - Constants.M4A1_DAMAGE_UPGRADES.Sum(), Coins);
			Assert.Equal(5, DataStorage.Instance.SavedArmory.M4A1.UpgradeLevel);
			Assert.False(Shown("btn_upgrade_m4a1"));
			// The shotgun's clip upgrades stop at the last price too.
			Coins = 1000 + Constants.SHOTGUN_CLIP_UPGRADES.Sum();
			Run("click btn_unlock_shotgun", "wait 0.5");
			for (int i = 0; i < Constants.SHOTGUN_CLIP_UPGRADES.Length; i++)
				Run("click btn_ammo_shotgun", "wait 0.5");
			Assert.Equal(0, Coins);
			Assert.Equal(5, DataStorage.Instance.SavedArmory.Shotgun.UpgradeClip);
			Assert.False(Shown("btn_ammo_shotgun"));
		}

		[Fact]
		public void InfoWindowOkActsByType()
		{
			ShopOnWeapons(0);
			UIWindowInfo info = Find<UIRootShop>("UIRootShop").infoRef;

			info.Show("about", UIWindowInfo.Type.Description, 1f);
			Run("wait 0.5");
			// Shown with 1f as its last argument, the description window is still not visible
			// after 0.5 s. Ok closes it and leaves the tab as it was.
			Assert.False(info.GetComponent<Animator>().GetBool("isVisible"));
			Run("wait 0.6", "click btn_ok", "wait 0.5");
			Assert.False(Shown("win_info"));
			Assert.Equal("Weapons", Find<Text>("txt_tab").text);

			// For BuyCoins, close keeps the current tab, while ok switches to Specials.
			info.Show("coins", UIWindowInfo.Type.BuyCoins, 0f);
			Run("wait 0.5", "click btn_close_info", "wait 0.5");
			Assert.Equal("Weapons", Find<Text>("txt_tab").text);
			info.Show("coins", UIWindowInfo.Type.BuyCoins, 0f);
			Run("wait 0.5", "click btn_ok");
			Assert.Equal("Specials", Find<Text>("txt_tab").text);

			// For FacebookSingIn, ok signs in and closes the window.
			info.Show("sign in", UIWindowInfo.Type.FacebookSingIn, 0f);
			Run("wait 0.5", "click btn_ok", "wait 0.5");
			Assert.True(SocialManager.Instance.IsAuthenticated);
			Assert.False(Shown("win_info"));
		}

		[Fact]
		public void GiftsFadesInAndTheWheelTurns()
		{
			Start("5_gifts");
			Vector3 prize = Find<Transform>("prize0").position;
			Assert.Contains("fader [image rgba(0,0,0,1)]", Look());
			Run("wait 1");
			Assert.False(Shown("fader"));
			// After a second the wheel has turned to between 49 and 52 degrees, and prize0 has
			// moved from where it started.
			Assert.InRange(Find<Transform>("wheel").rotation.eulerAngles.z, 49f, 52f);
			Assert.NotEqual(prize, Find<Transform>("prize0").position);
		}
	}
}
