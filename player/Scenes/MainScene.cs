// Scene 1_main: the main screen, the settings screen, the achievements and info windows, the backdrop and the fader.
using UnityEngine;

namespace GamePlayer.Scenes
{
	public static class MainScene
	{
		public const string Name = "1_main";

		public static void Build()
		{
			Kit.Camera();
			// Only the main and shop scenes call Kit.Managers; the intro and map scenes do not.
			Kit.Managers();
			GameObject root = Kit.Root("UIRootMain");
			UIRootMain r = root.AddComponent<UIRootMain>();

			// The screen and the root point at each other: rootRef lets the screen's clicks reach
			// the root, and r.mainRef lets the root reach the screen.
			UIScreenMain main = Kit.UI("screen_main", root).AddComponent<UIScreenMain>();
			main.rootRef = r;
			Kit.Button("btn_play", main.gameObject, main.ClickPlay);
			Kit.Button("btn_shop", main.gameObject, main.ClickShop);
			Kit.Button("btn_howto", main.gameObject, main.ClickHowTo);
			Kit.Button("btn_settings", main.gameObject, main.ClickSettings);
			Kit.Button("btn_quit", main.gameObject, main.ClickQuit);
			r.mainRef = main;

			UIScreenSettings s = Kit.UI("screen_settings", root).AddComponent<UIScreenSettings>();
			s.rootRef = r;
			s.btnHome = Kit.Button("btn_home", s.gameObject, s.ClickHome);
			s.btnSound = Kit.Button("btn_sound", s.gameObject, s.ClickSound);
			Kit.Image("img_x", s.btnSound.gameObject).color = new Color(1f, 0f, 0f);
			s.btnFacebook = Kit.Button("btn_facebook", s.gameObject, s.ClickFacebook);
			s.btnGoogle = Kit.Button("btn_google", s.gameObject, s.ClickGoogle);
			s.btnAchievements = Kit.Button("btn_achievements", s.gameObject, s.ClickAchievements);
			s.btnRestore = Kit.Button("btn_restore", s.gameObject, s.ClickRestore);
			r.settingsRef = s;

			// Backdrop, windows and fader come after both screens and in this order, so each later
			// sibling draws above the earlier ones: windows over the backdrop, the fader over
			// everything.
			r.blackRef = MenuParts.Black(root);
			// The close delegate is built from the window just created, so btn_close_achievements
			// calls this instance's ClickClose.
			r.achievementsRef = MenuParts.Window<UIWindowAchievements>("win_achievements", root, w => w.ClickClose);
			r.infoRef = MenuParts.Info(root);
			r.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}
	}
}
