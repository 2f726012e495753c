// Scene 6_bonus: the shooting gallery (BonusLevel1): tuning, dummies and dogs, scenery, effect pools, curtains, and its UI root
// with every window. World: 12.8 x 7.2 units (100 screen pixels a unit).
using System;
using BonusLevel1;
using GetOffMyLawn;
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer.Scenes
{
	public static class Bonus
	{
		/// <summary>
		/// Player.Start registers this builder under this key, which the load command names.
		/// </summary>
		public const string Name = "6_bonus";

		/// <summary>
		/// Interface needs the TargetManager that Gallery returns, so Gallery runs first.
		/// </summary>
		public static void Build()
		{
			Kit.Camera();
			Kit.Managers();
			TargetManager tm = Gallery();
			Interface(tm);
		}

		static TargetManager Gallery()
		{
			// The gallery stays inactive until its last step, so every component wakes with its
			// fields and references already set.
			GameObject game = Kit.Root("Gallery");
			DataManager d = Kit.Obj("DataManager", game).AddComponent<DataManager>();
			d.DelayBetweenDummyTarget = 1f;
			d.PercentageDecreaseDelay = 5f;
			d.FirstThresholdDelay = 0.6f;
			d.FirstThresholdDuration = 10f;
			d.SecondThresholdDelay = 0.45f;
			// Both dog counts are set to 5 by one chained assignment; the next line does the same
			// for the two lives values.
			d.TotalTargetTapsToShowDog = d.TotalTargetsBeforeShowDog = 5;
			d.DefaultTargetValue = 1;
			d.DefaultNumOfLives = d.AdExtraLives = 5;
			d.DelayBetweenMissVocal = 10;

			TargetManager tm = Kit.Obj("TargetManager", game).AddComponent<TargetManager>();
			// The background (z 0) has its pivot at its top centre, where TargetManager pins it; the pieces in front of it (lower z)
			// take the taps first: fence, tree and bush (-3) before the dummies (-2), the dogs (-5) before all; effects show at -7.
			GameObject bg = Piece("bg", game, 0f, 0f, 0f, 12.8f, 7.2f, tm);
			// Replacing the sprite moves its pivot to the top centre: 1280 x 720 pixels at 100 per
			// unit is 12.8 x 7.2 units hanging below the pivot.
			bg.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(1280, 720), new Rect(0, 0, 1280, 720), new Vector2(0.5f, 1f), 100f);
			// Offsetting the box down by half its height (3.6) makes it cover the picture that now
			// hangs below the pivot.
			bg.GetComponent<BoxCollider2D>().offset = new Vector2(0f, -3.6f);
			tm.bg = bg.transform;
			// Fence, tree and bush get a NonTarget pointing at tm; dummies are built with null, so
			// they get none.
			Piece("fence", game, 6.4f, 0.9f, -3f, 12.8f, 1.8f, tm);
			Piece("tree", game, 1f, 4f, -3f, 1.6f, 4.4f, tm);
			Piece("bush", game, 11.8f, 2.4f, -3f, 1.6f, 1.2f, tm);

			// Dummies rise from below the screen, behind the fence, to spots clear of the scenery.
			tm.targets = new TargetDummy[4];
			for (int i = 0; i < tm.targets.Length; i++)
			{
				// Dummies sit at x 3, 5.2, 7.4 and 9.6, all at y -1.5, the same value as
				// hiddenPosY below.
				TargetDummy t = Piece("dummy" + (i + 1), game, 3f + i * 2.2f, -1.5f, -2f, 1.2f, 1.6f, null).AddComponent<TargetDummy>();
				t.parentRef = tm;
				t.marginsPosX = new[] { 2.5f, 10.3f };
				t.marginsPosY = new[] { 3f, 5f };
				t.hiddenPosY = -1.5f;
				tm.targets[i] = t;
			}

			// Dogs wait off the left, right and top edges; the head hangs under the IK handle, which the dog moves in and out.
			tm.dogTargets = new TargetDog[3];
			string[] edges = { "dog_left", "dog_right", "dog_top" };
			// Each entry is the x range for the dog at the same index in edges.
			float[][] xs = { new[] { 0.8f, 2.2f }, new[] { 10.6f, 12f }, new[] { 4f, 8.8f } };
			for (int i = 0; i < 3; i++)
			{
				GameObject dog = At(Kit.Obj(edges[i], game), 0f, 0f, -5f);
				TargetDog t = dog.AddComponent<TargetDog>();
				// The index is cast to Margin, so edges, xs and the Margin values 0, 1 and 2 must
				// stay in the same order.
				t.margin = (TargetDog.Margin)i;
				t.parentRef = tm;
				t.marginsPosX = xs[i];
				t.marginsPosY = new[] { 2.5f, 5f };
				t.ikHead = Kit.Obj("ik_head", dog).AddComponent<Puppet2D_IKHandle>();
				t.head = Kit.Obj("head", t.ikHead.gameObject);
				Kit.Picture(t.head, 1f, 1f);
				// A radius of 0.5 fits the head's 1 x 1 picture; the collider script points back
				// to its dog.
				t.head.AddComponent<CircleCollider2D>().radius = 0.5f;
				t.head.AddComponent<TargetDogCollider>().parentRef = t;
				tm.dogTargets[i] = t;
			}

			tm.coinPool = Pool("coin_pool", game, Effect("coin_fx", "OnComplete", typeof(DisableObjWhenAnimEnds)));
			// The miss effect differs from the other two: its end event is CompleteAnim and its
			// script is FailClick.
			tm.missPool = Pool("miss_pool", game, Effect("miss_fx", "CompleteAnim", typeof(FailClick)));
			tm.shatterPool = Pool("shatter_pool", game, Effect("shatter_fx", "OnComplete", typeof(DisableObjWhenAnimEnds)));

			// Curtains at z -6 sit in front of the dogs (-5) and behind the effects (-7).
			Kit.Picture(At(Kit.Obj("curtain_left", game), 0f, 0f, -6f), 0.8f, 7.2f).gameObject.AddComponent<CurtainLeft>();
			Kit.Picture(At(Kit.Obj("curtain_right", game), 0f, 0f, -6f), 0.8f, 7.2f).gameObject.AddComponent<CurtainRight>();
			Kit.Picture(At(Kit.Obj("curtain_top", game), 0f, 0f, -6f), 12.8f, 0.6f).gameObject.AddComponent<CurtainTop>();
			game.SetActive(true);
			return tm;
		}

		static void Interface(TargetManager tm)
		{
			// The UI root likewise stays inactive until every window and reference is assigned.
			GameObject ui = Kit.Root("UIRootBL1");
			UIRootBL1 r = ui.AddComponent<UIRootBL1>();
			r.targetManagerRef = tm;

			UIScreenMenu m = Kit.UI("menu", ui).AddComponent<UIScreenMenu>();
			m.rootRef = r;
			m.imgTitle = Kit.Image("title", m.gameObject);
			m.imgTitle.transform.localPosition = new Vector3(6.4f, 5.5f, 0f);
			m.btnPlay = Kit.Button("btn_play", m.gameObject, m.ClickPlay);
			m.btnFacebook = Kit.Button("btn_facebook", m.gameObject, m.ClickFacebook);
			m.btnTop = Kit.Button("btn_top", m.gameObject, m.ClickTop);
			m.btnQuit = Kit.Button("btn_quit", m.gameObject, m.ClickQuit);
			m.btnInfo = Kit.Button("btn_info", m.gameObject, m.ClickInfo);
			// One sprite is both the Facebook button's picture and btnEnable; btnDisable is a
			// separate blank.
			m.btnEnable = m.btnFacebook.GetComponent<Image>().sprite = Kit.Blank("btn_facebook_on");
			m.btnDisable = Kit.Blank("btn_facebook_off");
			r.screenMenuRef = m;

			r.coinsRef = Counter<BonusLevel1.UICoins>("coins", ui, (c, img, txt) => { c.img = img; c.txt = txt; });
			r.livesRef = Counter<UILives>("lives", ui, (c, img, txt) => { c.img = img; c.txt = txt; });
			r.btnPause = Kit.Button("btn_pause", ui, r.Pause);
			// The pause button's animator gets show and hide states but no transitions.
			Animator pa = r.btnPause.gameObject.AddComponent<Animator>();
			pa.AddState("show", 0.3f);
			pa.AddState("hide", 0.3f);

			GameObject txtCoin = Kit.Prefab("txt_coin");
			Text plus = Kit.Label("txt_plus", txtCoin);
			// The "+" label plays for 0.8 s, and the play state's end sends OnComplete to the
			// label's components.
			plus.gameObject.AddComponent<Animator>().AddState("play", 0.8f, "OnComplete");
			plus.gameObject.AddComponent<DisableObjWhenAnimEnds>();
			r.poolTxtRef = Pool("txt_pool", ui, txtCoin);

			Image light = Kit.Image("light", ui);
			light.color = new Color(1f, 1f, 0.6f, 0.5f);
			r.screenLightRef = light.gameObject.AddComponent<UIScreenLight>();
			Image black = Kit.Image("black", ui);
			black.color = new Color(0f, 0f, 0f, 0.6f);
			// The backdrop starts hidden; its Visibility animator plays In or Out from the
			// isVisible bool.
			black.gameObject.SetActive(false);
			Kit.Visibility(black.gameObject);
			r.blackRef = black.gameObject.AddComponent<UIScreenBlack>();

			UIWindowAnnounced an = MenuParts.Window<UIWindowAnnounced>("win_announced", ui);
			an.txtTitle = Kit.Label("txt_title", an.gameObject);
			an.txtMsg = Kit.Label("txt_msg", an.gameObject);
			// Button names are unique across the windows because Player.Click picks only the last
			// active match; repeated label names such as txt_title are reached the same way by
			// Find.
			Kit.Button("btn_ok", an.gameObject, an.ClickOk);
			Kit.Button("btn_close", an.gameObject, an.ClickClose);
			Kit.Button("btn_site", an.gameObject, an.ClickVisitSite);
			Kit.Button("btn_facebook_page", an.gameObject, an.ClickVisitFacebook);
			Kit.Button("btn_kickstarter", an.gameObject, an.ClickVisitKickstarter);
			r.winAnnouncedRef = an;

			UIWindowTutorial tu = MenuParts.Window<UIWindowTutorial>("win_tutorial", ui);
			tu.txtTitle = Kit.Label("txt_title", tu.gameObject);
			tu.txtDummy = Kit.Label("txt_dummy", tu.gameObject);
			tu.txtDog = Kit.Label("txt_dog", tu.gameObject);
			Kit.Button("btn_tutorial_ok", tu.gameObject, tu.ClickOk);
			r.winTutsRef = tu;

			UIWindowTop top = MenuParts.Window<UIWindowTop>("win_top", ui);
			top.txtTitle = Kit.Label("txt_title", top.gameObject);
			top.loaderAllRef = Loader("loader_top", top.gameObject);
			top.contentAllRef = Kit.UI("content_all", top.gameObject).AddComponent<UITopContent>();
			// All ten rows start inactive.
			top.contentAllRef.items = new UITopPlayerItem[10];
			for (int i = 0; i < 10; i++)
			{
				UITopPlayerItem it = Kit.UI("item" + (i + 1), top.contentAllRef.gameObject).AddComponent<UITopPlayerItem>();
				it.txtNum = Kit.Label("txt_num", it.gameObject);
				it.imgPicture = Kit.Image("img_picture", it.gameObject);
				it.txtName = Kit.Label("txt_name", it.gameObject);
				it.txtScore = Kit.Label("txt_score", it.gameObject);
				it.gameObject.SetActive(false);
				top.contentAllRef.items[i] = it;
			}
			Kit.Button("btn_close_top", top.gameObject, top.ClickClose);
			r.winTopRef = top;

			UIWindowPlayer pl = MenuParts.Window<UIWindowPlayer>("win_player", ui);
			pl.loaderRef = Loader("loader_player", pl.gameObject);
			pl.txtPos = Kit.Label("txt_pos", pl.gameObject);
			pl.txtScore = Kit.Label("txt_score", pl.gameObject);
			pl.txtMsg = Kit.Label("txt_msg", pl.gameObject);
			pl.valName = Kit.Label("val_name", pl.gameObject);
			pl.valPos = Kit.Label("val_pos", pl.gameObject);
			r.winPlayerRef = pl;

			UIWindowEnd end = MenuParts.Window<UIWindowEnd>("win_end", ui);
			end.txtTitle = Kit.Label("txt_title", end.gameObject);
			end.txtCoins = Kit.Label("txt_coins", end.gameObject);
			end.txtTaps = Kit.Label("txt_taps", end.gameObject);
			end.txtAccuracy = Kit.Label("txt_accuracy", end.gameObject);
			end.txtScore = Kit.Label("txt_score", end.gameObject);
			// The share and retry labels sit inside their buttons, both named "txt".
			end.txtBtnShare = Kit.Label("txt", Kit.Button("btn_share", end.gameObject, end.ClickShare).gameObject);
			end.txtBtnRetry = Kit.Label("txt", Kit.Button("btn_retry", end.gameObject, end.ClickRetry).gameObject);
			Kit.Button("btn_finish", end.gameObject, end.ClickFinish);
			r.winEndRef = end;

			UIWindowExtraMisses ex = MenuParts.Window<UIWindowExtraMisses>("win_extra_misses", ui);
			ex.txtTitle = Kit.Label("txt_title", ex.gameObject);
			ex.txtMsg = Kit.Label("txt_msg", ex.gameObject);
			Kit.Button("btn_yes", ex.gameObject, ex.ClickYes);
			Kit.Button("btn_no", ex.gameObject, ex.ClickNo);
			r.winExtraMissesRef = ex;

			UIWindowFacebook fb = MenuParts.Window<UIWindowFacebook>("win_facebook", ui);
			fb.txtMsg = Kit.Label("txt_msg", fb.gameObject);
			fb.txtBtn = Kit.Label("txt", Kit.Button("btn_challenge", fb.gameObject, fb.ClickChallenge).gameObject);
			r.winFacebookRef = fb;

			UIWindowAds ads = MenuParts.Window<UIWindowAds>("win_ads", ui);
			Kit.Image("img_ad", ads.gameObject);
			Kit.Button("btn_close_ad", ads.gameObject, ads.ClickClose);
			r.winAdsRef = ads;

			r.winMsgRef = MenuParts.Window<UIWindowMsg>("win_msg", ui);
			Kit.Label("txt_msg", r.winMsgRef.gameObject);

			BonusLevel1.UIWindowPause pause = MenuParts.Window<BonusLevel1.UIWindowPause>("win_pause", ui);
			pause.txtPause = Kit.Label("txt_pause", pause.gameObject);
			pause.txtMsg = Kit.Label("txt_msg", pause.gameObject);
			Kit.Button("btn_pause_yes", pause.gameObject, pause.ClickYes);
			Kit.Button("btn_pause_no", pause.gameObject, pause.ClickNo);
			r.winPauseRef = pause;

			// The 3-2-1 counter stays active: it only writes its text.
			UIWindowCounter counter = MenuParts.Window<UIWindowCounter>("win_counter", ui);
			counter.txt = Kit.Label("txt_counter", counter.gameObject);
			counter.gameObject.SetActive(true);
			r.winCounterRef = counter;

			r.faderRef = MenuParts.Fader(ui);
			ui.SetActive(true);
		}

		static GameObject At(GameObject go, float x, float y, float z)
		{
			// Sets the local position, z included, relative to the parent.
			go.transform.localPosition = new Vector3(x, y, z);
			return go;
		}

		/// <summary>A world piece with a picture and a box collider of its size; scenery (a NonTarget) when tm is given.</summary>
		static GameObject Piece(string name, GameObject parent, float x, float y, float z, float w, float h, TargetManager tm)
		{
			// The picture and the box collider share the same w x h size.
			GameObject go = At(Kit.Obj(name, parent), x, y, z);
			Kit.Picture(go, w, h);
			go.AddComponent<BoxCollider2D>().size = new Vector2(w, h);
			if (tm != null)
				go.AddComponent<NonTarget>().rootRef = tm;
			return go;
		}

		/// <summary>A hit effect prefab: its picture plays once when it appears; the end event hides the effect.</summary>
		static GameObject Effect(string name, string endEvent, Type script)
		{
			GameObject fx = Kit.Prefab(name);
			// The animated child takes the name without "_fx", e.g. "coin_fx" gives "coin"; the
			// animator and the script go on that child, not on the prefab's root.
			GameObject anim = Kit.Obj(name.Replace("_fx", ""), fx);
			Kit.Picture(anim, 0.8f, 0.8f);
			anim.AddComponent<Animator>().AddState("play", 0.5f, endEvent, true);
			anim.AddComponent(script);
			return fx;
		}

		static Pool Pool(string name, GameObject parent, GameObject prefab)
		{
			Pool p = Kit.Obj(name, parent).AddComponent<Pool>();
			p.prefab = prefab;
			// Each pool starts with five instances.
			p.initialSize = 5;
			return p;
		}

		/// <summary>A hidden coins or lives counter: its icon and its text.</summary>
		static T Counter<T>(string name, GameObject ui, Action<T, Image, Text> set) where T : UIAnim
		{
			T c = MenuParts.Hidden<T>(name, ui);
			set(c, Kit.Image("img_" + name, c.gameObject), Kit.Label("txt_" + name, c.gameObject));
			return c;
		}

		static UILoader Loader(string name, GameObject parent)
		{
			UILoader l = Kit.UI(name, parent).AddComponent<UILoader>();
			// The loader's text is a child label named "txt".
			l.txt = Kit.Label("txt", l.gameObject);
			return l;
		}
	}
}
