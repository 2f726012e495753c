/*
 * Plays the in-game level through the test player's command strings (wait, tap, hold, drag, click,
 * load), then reads scene objects, HUD texts and the saved armory to check shooting, explosives,
 * defences, waves, pause, winning and losing. The helpers find the live visitors, turn a figure's
 * world position into screen pixels for those commands, and step game time in small slices until a
 * condition holds or a time limit runs out. Load starts the level and, when given an armory
 * change, applies it to the saved armory and loads the scene again, so the level is built with the
 * changed values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GetOffMyLawn;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Game.Tests.TestGame;

namespace Game.Tests
{
	/// <summary>The level (4_ingame) built by the player and played through its commands.</summary>
	public class IngameTests
	{
		/// <summary>A visitor's walking speed, from Resources.xml.</summary>
		static float Speed(AbstractEnemy m) { return XMLManager.ReadStats(m.GetType().Name).Speed; }

		/// <summary>The level; with set, the armory is changed first and the level loaded again (the managers keep it).</summary>
		static void Load(Action<Armory> set = null)
		{
			Start("4_ingame");
			// With no change the first start is enough, and the reload below is skipped.
			if (set == null) return;
			set(DataStorage.Instance.SavedArmory);
			Run("load 4_ingame");
		}

		/// <summary>The visitors alive on the lawn, front first.</summary>
		static List<AbstractEnemy> Mobs()
		{
			// A visitor counts only while Life is above zero and a HealthBar exists under its
			// root, which drops dying ones. Sorting by ascending x puts the one nearest Bobba, on
			// the left, first.
			return UnityEngine.Object.FindObjectsOfType(typeof(AbstractEnemy)).Cast<AbstractEnemy>()
				.Where(e => e.Life > 0 && e.transform.root.Find("HealthBar") != null).OrderBy(e => e.transform.position.x).ToList();
		}

		/// <summary>Screen pixels of a point offset from a figure's feet (by default its body).</summary>
		static string At(Component c, float dx = 0f, float dy = 0.8f)
		{
			Vector3 p = c.transform.position;
			// World units are scaled by 100 and truncated to int, and the result is joined as "x
			// y" for the commands. For example, a figure at (5, 0) with the defaults gives "500
			// 80".
			return (int)((p.x + dx) * 100) + " " + (int)((p.y + dy) * 100);
		}

		/// <summary>
		/// Returns the text shown under an item's HUD button; the tests compare it as a string, so
		/// an empty text differs from "0".
		/// </summary>
		static string Count(string item) { return Find<UIItem>(item).Txt.text; }

		static bool Shown(string path) { return GameObject.Find(path) != null; }

		static void Until(Func<bool> done, float seconds)
		{
			// Advances game time in 0.1 s steps until done holds or the seconds run out, then
			// checks done once more, so a timeout fails the test here.
			for (float t = 0; t < seconds && !done(); t += 0.1f)
				Run("wait 0.1");
			Assert.True(done());
		}

		/// <summary>Plays as a user would: holds fire on the front visitor (on the bulldozer's body) until done.</summary>
		static void Fight(Func<bool> done, float seconds)
		{
			// Every half second it takes the front visitor already on screen (x below 12.3) and
			// holds fire on it. The bulldozer is aimed 1.5 right and 1.4 up from its feet, and
			// others half a unit ahead of their body. With no target it only waits.
			for (float t = 0; t < seconds && !done(); t += 0.5f)
			{
				AbstractEnemy m = Mobs().FirstOrDefault(e => e.transform.position.x < 12.3f);
				Run(m == null ? "wait 0.5" : m is Buldozer ? "hold " + At(m, 1.5f, 1.4f) + " 0.5" : "hold " + At(m, -0.5f) + " 0.5");
			}
			Assert.True(done());
		}

		[Fact]
		public void LevelStartsWithFaderHudAndTheFirstWaveWalkingLeft()
		{
			Load();
			// The scene opens under an opaque black fader, which is gone after one second.
			Assert.Contains("fader [image rgba(0,0,0,1)]", Look());
			Run("wait 1");
			Assert.False(Shown("fader"));
			// The shotgun shows no count, while every other weapon and item shows 999 with this
			// start's armory.
			Assert.Equal("", Count("Shotgun"));
			foreach (string item in new[] { "Uzzi", "M4A1", "Crossbow", "FlameThrower", "Grenade", "Molotov", "Mine", "PoisonBarrel", "TimedBomb", "Stunner", "Tar" })
				Assert.Equal("999", Count(item));
			Assert.Equal("0/3", Find<Text>("sanity").text);
			Assert.True(Shown("dog_bar") && Shown("Bobba/dog"));
			List<AbstractEnemy> mobs = Mobs();
			// Names are sorted so the check does not depend on spawn order: the first wave is two
			// mailmen and two policemen.
			Assert.Equal(new[] { "Mailman", "Mailman", "Policeman", "Policeman" }, mobs.Select(m => m.GetType().Name).OrderBy(n => n));
			Assert.All(mobs, m => Assert.NotNull(m.transform.parent.Find("HealthBar/BarPivot")));
			Assert.Equal(324f, Find<UIWaveLoader>("wave_loader").imgCircle.transform.localEulerAngles.z, 1);
			float x = mobs[0].transform.position.x;
			Run("wait 1");
			// Over one second of game time the front visitor moves left by its Speed from the
			// stats, so speed is measured in units per second.
			Assert.Equal(Speed(mobs[0]), x - mobs[0].transform.position.x, 1);
		}

		[Fact]
		public void ShotsHitAndKillAndTheChosenGunCountsItsAmmo()
		{
			Load();
			Run("wait 5");
			AbstractEnemy cop = Mobs().First(m => m is Policeman);
			Transform bar = cop.transform.parent.Find("HealthBar/BarPivot");
			// One tap wounds the policeman without killing him. His bar's x-scale is 0.8 at full
			// life and shrinks in proportion, so at 50 life it is 0.4.
			Run("tap " + At(cop), "wait 0.2");
			Assert.InRange(cop.Life, 1f, 99f);
			Assert.Equal(0.8f * cop.Life / 100f, bar.localScale.x, 2);
			// Up to eight half-second holds are made, stopping as soon as he dies.
			for (int i = 0; i < 8 && cop.Life > 0; i++)
				Run("hold " + At(cop) + " 0.5");
			Assert.Equal(0f, cop.Life);
			Run("wait 0.8");
			Assert.True(cop.transform.root.Find("DeathFX").gameObject.activeSelf);

			// With the Uzzi chosen, taps at the top (640, 50) and at the far left (50, 400) spend
			// nothing, while a tap on the lawn at (900, 400) spends one round. The spend shows
			// both on the HUD and in the saved armory.
			Run("click Uzzi", "tap 640 50", "tap 50 400");
			Assert.Equal("999", Count("Uzzi"));
			Run("tap 900 400");
			Assert.Equal("998", Count("Uzzi"));
			Assert.Equal(998, DataStorage.Instance.SavedArmory.Uzzi.NumOfItems);
		}

		[Fact]
		public void ClipsReloadAndAnEmptyGunFallsBackToTheShotgun()
		{
			Armory a = null;
			// Small ammo counts let each gun run dry within seconds, and the Uzzi's clip is cut to
			// 5.
			Load(armory => { a = armory; a.Shotgun.UpgradeClip = 1; a.Uzzi.NumOfItems = 7; a.Uzzi.MaxClip = 5; a.M4A1.NumOfItems = 3; a.Crossbow.NumOfItems = 2; a.FlameThrower.NumOfItems = 3; });
			Run("wait 0.5");
			// The shotgun's clip is 4 + 2 per clip upgrade, then it reloads for a second.
			var states = new List<string>();
			// The mouse is held for 150 single frames, and each change of Bobba's animator state
			// is recorded so that shots and reloads can be counted.
			Engine.SetMouse(new Vector3(900, 400, 0), true);
			for (int i = 0; i < 150; i++)
			{
				Engine.Frame();
				if (states.LastOrDefault() != Bobba.Instance.animator.CurrentState) states.Add(Bobba.Instance.animator.CurrentState);
			}
			Engine.SetMouse(new Vector3(900, 400, 0), false);
			// With one clip upgrade, six shots come before the first reload, and shooting resumes
			// after it.
			Assert.Equal(6, states.TakeWhile(s => s != "shotgun_reloading").Count(s => s == "shotgun_shooting"));
			Assert.Contains("shotgun_shooting", states.SkipWhile(s => s != "shotgun_reloading"));

			// The uzzi's clip is MaxClip: 5 shots, a second's reload with 2 left, then the last 2.
			Run("click Uzzi", "hold 900 400 0.8");
			// Holding for 0.8 s spends the five-round clip and leaves 2 of 7. The next 0.4 s falls
			// inside the reload, so the count stays at 2.
			Assert.Equal("2", Count("Uzzi"));
			Run("hold 900 400 0.4");
			Assert.Equal("2", Count("Uzzi"));
			// Holding for 2.2 s empties each remaining gun, after which the shotgun is equipped
			// again.
			foreach (string gun in new[] { "Uzzi", "Crossbow", "M4A1", "FlameThrower" })
			{
				Run("click " + gun, "hold 900 400 2.2");
				Assert.Equal("0", Count(gun));
				Assert.True(GameObject.Find("GunManager/shotgun").GetComponent<ShotgunManager>().IsEquipped);
			}
			// Every armory weapon but the first ends with no items.
			Assert.All(a.weapons.Skip(1), w => Assert.Equal(0, w.NumOfItems));
		}

		[Fact]
		public void PriestHealsMilkmansJugStunsAndTheBulldozerStopsShots()
		{
			Load();
			// A milkman killed in Bobba's third of the lawn throws his jug at her.
			Until(() => Mobs().Any(m => m is Milkman && m.transform.position.x < 4.2f), 80);
			// A grenade is dropped at the feet of the milkman who has crossed x 4.2, and killing
			// him there stuns Bobba.
			Run("drag Grenade " + At(Mobs().First(m => m is Milkman), -0.5f, 0f));
			Until(() => Bobba.Instance.IsStunned(), 3);
			Assert.Contains("gui: Bobba STUNNED", Look());

			Until(() => Mobs().Any(m => m is Priest), 40);
			int priests = Mobs().Count(m => m is Priest);
			var others = Mobs().Where(m => !(m is Priest)).Select(m => (m, m.Life)).ToList();
			Run("wait 1");
			// Each priest adds between 2 and 2.5 life per second to every other living visitor, so
			// two priests add 4 to 5 in the second waited. Visitors that died meanwhile are
			// skipped.
			Assert.All(others.Where(o => o.m != null && o.m.Life > 0), o => Assert.InRange(o.m.Life - o.Life, 2f * priests, 2.5f * priests));

			// Fights forward until the bulldozer has come closer than x 10.
			Fight(() => UnityEngine.Object.FindObjectOfType(typeof(Buldozer)) is Buldozer b && b.transform.position.x < 10f, 60);
			var boss = (Buldozer)UnityEngine.Object.FindObjectOfType(typeof(Buldozer));
			float life = boss.Life;
			// Firing 3 units right of the bulldozer's feet still hurts it, yet no bullet hit lands
			// more than 1.5 units right of its feet.
			Run("click Uzzi", "hold " + At(boss, 3f, 1f) + " 2");
			Assert.True(boss.Life < life);
			Assert.All(UnityEngine.Object.FindObjectsOfType(typeof(BulletsHit)).Cast<BulletsHit>(), h => Assert.True(h.transform.position.x < boss.transform.position.x + 1.5f));
			// Nothing but grenades and molotovs may be dropped on the bulldozer's span.
			string count = Count("Mine");
			// The mine is refused there, so its count is unchanged and no mine exists, while the
			// grenade lands.
			Run("drag Mine " + At(boss, 0.5f, 0f), "drag Grenade " + At(boss, 0.5f, 0f));
			Assert.Equal(count, Count("Mine"));
			Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Mine)));
			Assert.NotNull(UnityEngine.Object.FindObjectOfType(typeof(Grenade)));
		}

		[Fact]
		public void ExplosivesLandWhereDroppedWithTheirEffects()
		{
			Load();
			// Each is dropped where the front visitor will be when it goes off: it takes one from the count and hurts the visitor.
			foreach ((string item, float fuse, float after) in new[] { ("Mine", 1.2f, 2.5f), ("TimedBomb", 2.3f, 2.6f), ("PoisonBarrel", 2f, 3f), ("Grenade", 0.7f, 1f), ("Molotov", 0.8f, 1.5f) })
			{
				Until(() => Mobs().Any(m => m.transform.position.x < 11f && m.transform.position.x > 7.5f), 40);
				// The target is the front visitor still right of x 7.5, picked once one is between
				// 7.5 and 11.
				AbstractEnemy target = Mobs().First(m => m.transform.position.x > 7.5f);
				float life = target.Life;
				Run("drag " + item + " " + At(target, -fuse * Speed(target), 0f));
				Assert.Equal("998", Count(item));
				Run("wait " + after);
				// A target that died and was destroyed counts as hurt.
				Assert.True(target == null || target.Life < life, item);
			}
			// The grenade and the molotov leave their effect objects in the scene.
			Assert.Contains(Engine.SceneObjects(), g => g.name == "GrenadeExplosion(Clone)");
			Assert.Contains(Engine.SceneObjects(), g => g.name == "MolotovSplash(Clone)");
		}

		[Fact]
		public void TarSlowsAndTheStunnerPushesBack()
		{
			Load();
			Until(() => Mobs().Any(m => m.transform.position.x < 10f), 20);
			AbstractEnemy m = Mobs()[0];
			Run("drag Tar " + At(m, -0.5f, 0f));
			float x = m.transform.position.x;
			Run("wait 1");
			// Tar halves the visitor's speed. Raising the upgrade level to 5 quarters it, and this
			// also applies to a visitor already in the tar.
			Assert.Equal(0.5f * Speed(m), x - m.transform.position.x, 1);
			Assert.Equal("998", Count("Tar"));
			DataStorage.Instance.SavedArmory.Tar.UpgradeLevel = 5;
			x = m.transform.position.x;
			Run("wait 1");
			Assert.Equal(0.25f * Speed(m), x - m.transform.position.x, 1);

			// The rearmost visitor left of x 10 gets the stunner 1.2 units ahead of it. Over the
			// next 1.2 s its furthest point must be more than 2 units right of where it stood.
			m = Mobs().Last(e => e.transform.position.x < 10f);
			x = m.transform.position.x;
			Run("drag Stunner " + At(m, -1.2f, 0f));
			float furthest = x;
			for (int i = 0; i < 12; i++)
			{
				Run("wait 0.1");
				furthest = Math.Max(furthest, m.transform.position.x);
			}
			Assert.True(furthest > x + 2f);
			Assert.Equal("998", Count("Stunner"));
		}

		[Fact]
		public void DogJumpsAtAVisitorNearBobbaKillsItAndRecharges()
		{
			Load();
			Dog dog = Bobba.Instance.dog;
			Vector3 home = dog.transform.position;
			GameObject bite = dog.transform.Find("fightFX").gameObject;
			Transform victim = null;
			// A jump ends without a bite when its visitor reaches Bobba first.
			for (int i = 0; i < 5 && victim == null; i++)
			{
				// Each try waits for the dog to leave home, then for either a bite or its return.
				// On a bite, the victim is the one visitor whose animator is in "die".
				Until(() => dog.transform.position != home, 40);
				Until(() => bite.activeSelf || dog.transform.position == home, 2);
				if (bite.activeSelf)
					victim = UnityEngine.Object.FindObjectsOfType(typeof(AbstractEnemy)).Cast<AbstractEnemy>()
						.Single(e => e.GetComponentInChildren<Animator>().CurrentState == "die").transform.root;
			}
			Run("wait 0.8");
			Assert.True(victim.Find("DeathFX").gameObject.activeSelf);
			Until(() => dog.transform.position == home, 2);
			// After the kill, the dog's bar is below full and attacks are blocked until the bar
			// refills to 1 within 4 s.
			Assert.True(Find<UIDog>("dog_bar").imgBar.fillAmount < 1f && !DataStorage.Instance.DogMayAttack);
			Until(() => DataStorage.Instance.DogMayAttack, 4);
			Assert.Equal(1f, Find<UIDog>("dog_bar").imgBar.fillAmount);
		}

		[Fact]
		public void PauseStopsTimeAndResumeGoesOn()
		{
			Load();
			// Pausing after 3 s freezes the front visitor through 2 s of waiting, and resuming
			// lets it walk on.
			Run("wait 3", "click btn_pause");
			Transform m = Mobs()[0].transform;
			float x = m.position.x;
			Run("wait 2");
			Assert.Equal(x, m.position.x);
			Assert.Contains("pause_title \"Pause\"", Look());
			Run("click btn_resume", "wait 0.5");
			Assert.True(m.position.x < x);
			Assert.False(Shown("win_pause"));
		}

		[Fact]
		public void VisitorsReachingBobbaFillHerBarAndEndHerLife()
		{
			Load();
			bool attacked = false;
			Until(() => (attacked |= Find<Text>("sanity").text != "0/3") && Shown("win_loser"), 120);
			Assert.False(Bobba.Instance.IsAlive());
			// Losing stops time with timeScale 0, and retry loads the level again.
			Assert.Equal(0f, Time.timeScale);
			Assert.Equal("Oh no!" + Environment.NewLine + "Bobba has had enough.", Find<Text>("loser_title").text);
			Run("click btn_lose_retry", "wait 0.5");
			Assert.Equal("[load] 4_ingame", Log.Last());
		}

		[Fact]
		public void ClearingTheLastWaveWins()
		{
			Load();
			// The coins gift appears at about 2 s and is collected, its box closed and the Uzzi
			// chosen before fighting through every wave.
			Run("wait 2.1", "click Coins_NEW", "click btnClose", "wait 1", "click Uzzi");
			Fight(() => Shown("win_winner"), 200);
			Assert.Contains("Game over!!! pew pew", Log);
			// The one coin is from the gift collected at the start.
			Assert.Equal("Coins collected: 1", Find<Text>("winner_text").text);
			Run("click btn_win_next", "wait 0.5");
			Assert.Equal("[load] 2_map", Log.Last());
		}

		[Fact]
		public void GiftShowsItsDescriptionThenFliesToTheCoins()
		{
			Load();
			// The gift is not shown at 1.9 s but is shown by 2.1 s.
			Run("wait 1.9");
			Assert.False(Shown("Coins_NEW"));
			Run("wait 0.2", "click Coins_NEW");
			Assert.Equal("COINS" + Environment.NewLine + "Spend them in the shop.", Find<Text>("description").text);
			Assert.True(Shown("win_msgbox/s_Coins") && !Shown("win_msgbox/s_Pills") && Shown("win_msgbox/btnClose"));
			Run("click btnClose", "wait 1");
			// Closing the description flies the coin to the counter, which reads 1 a second later,
			// and marks the coin gift as shown in the shop save.
			Assert.Equal("1", Find<Text>("coins_count").text);
			Assert.False(Shown("Coins_NEW"));
			Assert.True(DataStorage.Instance.SavedShop.Coins.WasShowed);
			// Gifts of other kinds leave the coins alone: sanity widens Bobba's bar, the dog goes to its bar, tar joins its icon.
			EventDispatcher.GetInstance().TriggerNewGift(ShopItem.Types.BobbaSanity, 1);
			EventDispatcher.GetInstance().TriggerNewGift(Defence.Types.Dog, 1);
			Run("click BobbaSanity_NEW", "click btnClose", "click Dog_NEW", "click btnClose", "wait 1");
			EventDispatcher.GetInstance().TriggerNewGift(Defence.Types.Tar, 1);
			Run("click Tar_NEW", "click btnClose", "wait 1");
			// After the three gifts, coins are still 1, sanity goes from 0/3 to 0/4, and tar goes
			// from 999 + 1 to 1000.
			Assert.Equal(("1", "0/4", "1000"), (Find<Text>("coins_count").text, Find<Text>("sanity").text, Count("Tar")));
		}

		[Fact]
		public void UpgradesMultiplyDamageAndDistanceReducesIt()
		{
			Load();
			Armory a = DataStorage.Instance.SavedArmory;
			var rifle = GameObject.Find("GunManager/m4a1").GetComponent<Pool>().prefab.GetComponent<M4A1Bullet>();
			Bolt bolt = GameObject.Find("GunManager/crossbow").GetComponent<CrossbowManager>().crossbowBulletPrefab;
			Fireball fire = GameObject.Find("GunManager/flamethrower").GetComponent<FlamethrowerManager>().fireballPrefab;
			// Levels 0 and 1 give the same damage, and level 5 doubles the base: 25 to 50 for the
			// rifle, and 50 to 100 for the bolt and the fireball.
			int[] rifleDamage = { 25, 25, 31, 37, 43, 50 }, fifty = { 50, 50, 62, 75, 87, 100 };
			for (int level = 0; level <= 5; level++)
			{
				a.M4A1.UpgradeLevel = a.Crossbow.UpgradeLevel = a.FlameThrower.UpgradeLevel = level;
				Assert.Equal(rifleDamage[level], rifle.GetDamage());
				Assert.Equal(fifty[level], bolt.GetDamage());
				Assert.Equal(fifty[level], fire.GetDamage());
			}
			a.M4A1.UpgradeLevel = 1;
			var target = new GameObject("target");
			target.transform.position = rifle.transform.position + new Vector3(2f, 0f, 0f);
			// At level 1, a target 2 units from the bullet takes 6 of the rifle's 25, while one
			// 0.3 units away takes all 25.
			Assert.Equal(6, rifle.ReduceDamage(target));
			target.transform.position = rifle.transform.position + new Vector3(0.3f, 0f, 0f);
			Assert.Equal(25, rifle.ReduceDamage(target));
		}

		[Fact]
		public void WavesComeInOrderAfterTheirDelays()
		{
			Load();
			Assert.Equal(5, DataStorage.Instance.LevelNumOfWaves);
			var waves = new List<float>();
			string second = null;
			// The time of each OnNewWave is recorded until four are seen, with a 100 s cap.
			EventDispatcher.GetInstance().OnNewWave += () => waves.Add(Time.timeSinceLevelLoad);
			float cleared = -1f;
			while (waves.Count < 4 && Time.timeSinceLevelLoad < 100)
			{
				Engine.Frame();
				// cleared is the first frame with no visitor alive, which marks the end of the
				// first wave.
				if (cleared < 0 && AbstractEnemy.AliveEnemies == 0) cleared = Time.timeSinceLevelLoad;
				// Right after the first new wave, the names of all visitors are captured in
				// creation order as the makeup of that wave.
				if (waves.Count == 1 && second == null)
					second = string.Join(" ", UnityEngine.Object.FindObjectsOfType(typeof(AbstractEnemy)).OrderBy(e => e.GetInstanceID()).Select(e => e.GetType().Name));
			}
			// The first wave has no delay: the second comes 2 s after it is cleared; the others after their delay of 15 s.
			Assert.Equal(2f, waves[0] - cleared, 1);
			Assert.Equal("Policeman Policeman Policeman Scoutgirl Scoutgirl Scoutgirl Milkman Milkman Mailman Mailman Mailman", second);
			Assert.Equal(new[] { 15f, 15f, 15f }, new[] { waves[1] - waves[0], waves[2] - waves[1], waves[3] - waves[2] }.Select(d => (float)Math.Round(d, 1)));
		}

		[Fact]
		public void DropsCountOnlyOnTheLawnTakeOneEachAndKeepToItsRows()
		{
			// Mines are set to zero to check a drop when none are left.
			Load(a => a.Mine.NumOfItems = 0);
			// Grenades dragged to the top (y 50) or the bottom (y 680) of the screen are refused,
			// so no count is taken and no grenade appears.
			Run("wait 1", "drag Grenade 700 50", "wait 0.5", "drag Grenade 700 680", "wait 0.5");
			Assert.Equal("999", Count("Grenade"));
			Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Grenade)));
			Assert.False(Shown("Grenade(Clone)"));
			// With no mines left, a drop leaves the count at 0 and places nothing.
			Run("drag Mine 700 300");
			Assert.Equal("0", Count("Mine"));
			Assert.Null(UnityEngine.Object.FindObjectOfType(typeof(Mine)));
			// One each, also in a level loaded again (the explosive managers of the first one are gone).
			Run("drag Grenade 700 300", "drag PoisonBarrel 700 300", "drag PoisonBarrel 800 300");
			// One grenade lands, and each barrel drop takes one, so the count goes 999, 998, 997,
			// in the save as well.
			Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Grenade)));
			Assert.Equal("998", Count("Grenade"));
			Assert.Equal("997", Count("PoisonBarrel"));
			Assert.Equal(997, DataStorage.Instance.SavedArmory.PoisonBarrel.NumOfItems);
			// A drag right after a refused one: the refused copy eases back and goes, the new one lands.
			Run("drag Tar 700 50", "drag Tar 700 580", "wait 0.5");
			// The landed puddle sits at (7, 3.9, -0.1): screen x 700 maps to 7, while its height
			// is not the pointer's 5.8.
			Assert.True(new Vector3(7f, 3.9f, -0.1f) == ((TarPuddle)UnityEngine.Object.FindObjectOfType(typeof(TarPuddle))).transform.position);
			// No dragged copy of an item button is left in the scene.
			Assert.DoesNotContain(UnityEngine.Object.FindObjectsOfType(typeof(UIItem)), i => i.name.EndsWith("(Clone)"));
		}

		[Fact]
		public void BobbaLosesOnceAtHerLastLife()
		{
			Start("4_ingame");
			// With no sanity items, Bobba's bar has no slots and reads 0/0.
			DataStorage.Instance.SavedShop.BobbaSanity.NumOfItems = 0;
			Run("load 4_ingame");
			int lost = 0;
			EventDispatcher.GetInstance().OnLosser += () => lost++;
			// Forty-nine hits leave her alive with no loss raised. The 50th ends her life, and the
			// 51st does not raise OnLosser again.
			for (int i = 0; i < 49; i++)
				Bobba.Instance.Hit();
			Assert.True(Bobba.Instance.IsAlive() && lost == 0);
			Run("wait 0.4");
			Assert.Equal("0/0", Find<Text>("sanity").text);
			Assert.Equal(0f, Find<Image>("sanity_fill").fillAmount);
			Bobba.Instance.Hit();
			Bobba.Instance.Hit();
			Assert.Equal(1, lost);
			Assert.False(Bobba.Instance.IsAlive());
			Run("wait 0.5");
			Assert.True(Shown("win_loser"));
		}
	}
}
