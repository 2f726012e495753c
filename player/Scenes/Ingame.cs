// Scene 4_ingame: the level. World 12.8 x 7.2 units (100 screen pixels a unit, bottom-left at 0,0); the lawn lies between the HUD
// bands of Utils.InActiveZone (screen y 144..612). Figures stand on their feet: a mob's position is its feet on one of the lawn's
// rows (y 1.8, 2.5, 3.2, 3.9), its body above. The HUD is a screen-space overlay canvas: its positions are screen pixels.
using System;
using System.Reflection;
using GetOffMyLawn;
using UnityEngine;

namespace GamePlayer.Scenes
{
	public static class Ingame
	{
		public const string Name = "4_ingame";

		public static void Build()
		{
			Kit.Camera();
			Kit.Managers();
			IngamePrefabs.Register();
			Background();
			Bobba bobba = Bobba();
			Game(bobba.transform.Find("muzzle").gameObject);
			Hud();
		}

		static void Background()
		{
			GameObject bg = Kit.Root("RootBG");
			bg.tag = "RootBG";
			bg.AddComponent<RootIngameBg>();
			foreach (string time in Enum.GetNames(typeof(EnumTimeOfDay)))
				Kit.Picture(At(Kit.Obj(time, bg), 6.4f, 3.6f, 5f), 12.8f, 7.2f);
			bg.SetActive(true);
		}

		/// <summary>Bobba at the left edge: head (the line mobs reach), muzzle, the jug's landing spot, her effects and the dog.</summary>
		static Bobba Bobba()
		{
			GameObject go = At(Kit.Root("Bobba"), 1f, 2.6f, -2f);
			IngamePrefabs.Standing(go, 1f, 2f);
			Kit.Obj("head", go, 0.5f, 1.7f);
			Kit.Obj("muzzle", go, 0.6f, 1f);
			Kit.Obj("bobbaHitLayer", go, 0f, 1f).tag = "bobbaHitLayer";
			Kit.Picture(Kit.Obj("stunnedFX", go, 0f, 2.2f), 0.8f, 0.4f).gameObject.SetActive(false);
			Kit.Picture(Kit.Obj("fightFX", go, 0.6f, 1f), 0.8f, 0.8f).gameObject.SetActive(false);
			Bobba b = go.AddComponent<Bobba>();
			b.head = go.transform.Find("head").gameObject;
			b.animator = go.AddComponent<Animator>();
			foreach (string gun in new[] { "shotgun", "uzzi", "m4a1", "flamethrower", "crossbow" })
				foreach (string state in new[] { "idle", "shooting", "reloading" })
					if (gun != "crossbow" || state != "reloading")
					{
						b.animator.AddState(gun + "_" + state, state == "shooting" ? 0.2f : 1f, gun == "shotgun" && state == "shooting" ? "ShotgunAnimEnd" : null);
						b.animator.AddTransition("is_" + gun + "_" + state, true, gun + "_" + state);
					}
			go.AddComponent<AnimationListener>();

			GameObject dog = Kit.Obj("dog", go, 0.8f, -0.6f);
			dog.SetActive(false);
			IngamePrefabs.Standing(dog, 0.8f, 0.6f);
			IngamePrefabs.Anim(dog, "idle", "jump", "walk");
			Kit.Picture(Kit.Obj("fightFX", dog, 0f, 0.3f), 0.6f, 0.6f).gameObject.SetActive(false);
			b.dog = dog.AddComponent<Dog>();
			typeof(Dog).GetField("mobsLayer", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(b.dog, IngamePrefabs.Mask(IngamePrefabs.Mobs));
			go.SetActive(true);
			return b;
		}

		/// <summary>GameManager with the guns at Bobba's muzzle, the level builder, the explosive and defence managers and the effects.</summary>
		static void Game(GameObject muzzle)
		{
			GameObject game = Kit.Root("GameManager");
			GameManager gm = game.AddComponent<GameManager>();
			gm.savePrefab = Kit.Prefab("SaveManager").AddComponent<Zalmera.SaveManager>();
			gm.GunManager = At(Kit.Obj("GunManager", game), muzzle.transform.position.x, muzzle.transform.position.y, 0f);
			Gun<ShotgunManager>("shotgun", gm.GunManager, muzzle).GetComponent<Pool>().prefab = IngamePrefabs.Pellet;
			Gun<UzziManager>("uzzi", gm.GunManager, muzzle).GetComponent<Pool>().prefab = IngamePrefabs.Bullet;
			Gun<M4A1Manager>("m4a1", gm.GunManager, muzzle).GetComponent<Pool>().prefab = IngamePrefabs.Bullet;
			Gun<CrossbowManager>("crossbow", gm.GunManager, muzzle).crossbowBulletPrefab = IngamePrefabs.Bolt;
			Gun<FlamethrowerManager>("flamethrower", gm.GunManager, muzzle).fireballPrefab = IngamePrefabs.Fireball;

			LevelBuilder lb = Kit.Obj("LevelBuilder", game, 13.2f, 3.2f).AddComponent<LevelBuilder>();
			lb.NumberOfChannels = lb.NumberOfRows = 4;
			lb.WaveHeight = 2.8f;
			lb.WaveWidth = 4f;
			lb.minY = 1.8f;
			lb.maxY = 3.9f;

			// Grenades and molotovs fly from Bobba's hand; the others are placed where they are dropped.
			Vector3 hand = muzzle.transform.position;
			At(Kit.Obj("GrenadeManager", game), hand.x, hand.y, 0f).AddComponent<GrenadeManager>().grenadePrefab = IngamePrefabs.Grenade;
			At(Kit.Obj("MolotovManager", game), hand.x, hand.y, 0f).AddComponent<MolotovManager>().molotovPrefab = IngamePrefabs.Molotov;
			Kit.Obj("MineManager", game).AddComponent<MineManager>().minePrefab = IngamePrefabs.Mine;
			Kit.Obj("PoisonBarrelManager", game).AddComponent<PoisonBarrelManager>().PoisonBarrelPrefab = IngamePrefabs.Barrel;
			Kit.Obj("TimedBombManager", game).AddComponent<TimedBombManager>().timedbombPrefab = IngamePrefabs.TimedBomb;
			Kit.Obj("TarManager", game).AddComponent<TarManager>().tarPrefab = IngamePrefabs.Tar;
			Kit.Obj("StunnerManager", game).AddComponent<StunnerManager>().stunnerPrefab = IngamePrefabs.Stunner;

			GameObject hits = Kit.Obj("BulletHitManager", game);
			hits.AddComponent<Pool>().prefab = IngamePrefabs.HitFX;
			hits.AddComponent<BulletHitManager>();
			Kit.Obj("GiftManager", game).AddComponent<GiftManager>();
			Kit.Obj("FPS", game).AddComponent<FPSDisplayScript>().textStyle = new GUIStyle();
			game.SetActive(true);
		}

		static T Gun<T>(string name, GameObject parent, GameObject muzzle) where T : GunManager
		{
			T gun = Kit.Obj(name, parent).AddComponent<T>();
			gun.bulletSpawnPoint = muzzle;
			return gun;
		}

		/// <summary>
		/// The HUD: bottom band (weapons, defences with the dog bar, explosives), top band (sanity bar, pause and wave loader, coins),
		/// the gifts' layer, the backdrop, the windows and the fader. Items sit in containers that are children of the root.
		/// </summary>
		static void Hud()
		{
			GameObject root = Kit.Root("RootUI");
			root.tag = "RootUI";
			root.AddComponent<RectTransform>();
			root.transform.position = new Vector3(640f, 360f, 0f);
			UIRootIngame r = root.AddComponent<UIRootIngame>();

			r.weaponsRef = Container<UIWeapons>("weapons", root, r, -600f, 0.7f, IngamePrefabs.Item<UIWeapon>("weapon", "w_", typeof(Weapon.Types)));
			r.defencesRef = Container<UIDefences>("defences", root, r, 0f, 0.5f, IngamePrefabs.Item<UIDefence>("defence", "d_", typeof(Defence.Types)));
			r.explosivesRef = Container<UIExplosives>("explosives", root, r, 600f, 0.7f, IngamePrefabs.Item<UIExplosive>("explosive", "e_", typeof(Explosive.Types)));
			UIDog dog = Bar<UIDog>("dog_bar", r.defencesRef.gameObject, r, 0f, -70f);
			dog.gameObject.SetActive(false);
			r.defencesRef.dogRef = dog;

			r.bobaRef = Bar<UIBoba>("sanity_bar", root, r, -450f, 320f);
			r.bobaRef.txtVal = Kit.Label("sanity", r.bobaRef.gameObject);
			r.middleRef = Kit.UI("middle", root, 0f, 320f).AddComponent<UIMiddle>();
			r.middleRef.rootRef = r;
			Kit.Button("btn_pause", r.middleRef.gameObject, r.middleRef.ClickPause);
			r.middleRef.loaderRef = Kit.UI("wave_loader", r.middleRef.gameObject).AddComponent<UIWaveLoader>();
			r.middleRef.loaderRef.imgCircle = Kit.Image("circle", r.middleRef.loaderRef.gameObject);
			// A mark on the circle's rim (a sprite, so `look` shows where the circle has turned).
			Kit.Picture(Kit.Obj("mark", r.middleRef.loaderRef.imgCircle.gameObject, 0f, 30f), 0.1f, 0.1f);
			r.coinsRef = Kit.UI("coins", root, 450f, 320f).AddComponent<UICoins>();
			r.coinsRef.txt = Kit.Label("coins_count", r.coinsRef.gameObject);
			// Gifts appear in this layer, at the root's origin, so they fly to the bars' local positions.
			r.shopItemsRef = Container<UIShopItems>("gifts", root, r, 0f, 1f, IngamePrefabs.Item<UIShopItem>("gift", "s_", typeof(ShopItem.Types)));
			r.shopItemsRef.transform.localPosition = Vector3.zero;

			r.blackRef = MenuParts.Black(root);
			UIWindowPause pause = r.pauseRef = MenuParts.Window<UIWindowPause>("win_pause", root);
			pause.txtTitle = Kit.Label("pause_title", pause.gameObject);
			pause.txtSubtitle = Kit.Label("pause_text", pause.gameObject);
			Kit.Button("btn_resume", pause.gameObject, pause.ClickClose);
			Kit.Button("btn_pause_main", pause.gameObject, pause.ClickGoToMain);
			Kit.Button("btn_pause_map", pause.gameObject, pause.ClickGoToMap);
			Kit.Button("btn_pause_retry", pause.gameObject, pause.ClickRetry);
			UIWindowLosser lose = r.losserRef = MenuParts.Window<UIWindowLosser>("win_loser", root);
			lose.txtTitle = Kit.Label("loser_title", lose.gameObject);
			lose.txtSubtitle = Kit.Label("loser_text", lose.gameObject);
			Kit.Button("btn_lose_main", lose.gameObject, lose.ClickGoToMain);
			Kit.Button("btn_lose_map", lose.gameObject, lose.ClickGoToMap);
			Kit.Button("btn_lose_retry", lose.gameObject, lose.ClickRetry);
			UIWindowWinner win = r.winnerRef = MenuParts.Window<UIWindowWinner>("win_winner", root);
			win.txtTitle = Kit.Label("winner_title", win.gameObject);
			win.txtSubtitle = Kit.Label("winner_text", win.gameObject);
			Kit.Button("btn_win_main", win.gameObject, win.ClickGoToMain);
			Kit.Button("btn_win_map", win.gameObject, win.ClickGoToMap);
			Kit.Button("btn_win_next", win.gameObject, win.ClickForward);
			// The message box shows its children named after the item and hides the others with a '_' in their names: the
			// text and the close button have none.
			UIWindowMsgBox msg = r.msgBoxRef = MenuParts.Window<UIWindowMsgBox>("win_msgbox", root);
			msg.txt = Kit.Label("description", msg.gameObject);
			Kit.Button("btnClose", msg.gameObject, msg.ClickClose);
			foreach ((string prefix, Type types) in new[] { ("w_", typeof(Weapon.Types)), ("e_", typeof(Explosive.Types)), ("d_", typeof(Defence.Types)), ("s_", typeof(ShopItem.Types)) })
				foreach (string type in Enum.GetNames(types))
					Kit.Image(prefix + type, msg.gameObject);
			r.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}

		/// <summary>A bar of the bottom band: its items at local y -70 (times scale) come to screen y 60.</summary>
		static T Container<T>(string name, GameObject root, UIRootIngame r, float x, float scale, UIItem prefab) where T : UIContainer
		{
			GameObject go = Kit.UI(name, root, x, -300f + 70f * scale);
			go.transform.localScale = Vector3.one * scale;
			T c = go.AddComponent<T>();
			c.rootRef = r;
			c.itemPrefab = prefab;
			return c;
		}

		static T Bar<T>(string name, GameObject parent, UIRootIngame r, float x, float y) where T : UIBar
		{
			T bar = Kit.UI(name, parent, x, y).AddComponent<T>();
			bar.rootRef = r;
			bar.imgBar = Kit.Image(name.Replace("_bar", "_fill"), bar.gameObject);
			return bar;
		}

		static GameObject At(GameObject go, float x, float y, float z)
		{
			go.transform.position = new Vector3(x, y, z);
			return go;
		}
	}
}
