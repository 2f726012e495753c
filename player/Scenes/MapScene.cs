// Scene 2_map: the map's buttons (level, coins, lives, home, shop), the coins and lives windows, the backdrop and the fader.
using UnityEngine;

namespace GamePlayer.Scenes
{
	public static class MapScene
	{
		public const string Name = "2_map";

		public static void Build()
		{
			Kit.Camera();
			GameObject root = Kit.Root("UIRootMap");
			UIRootMap r = root.AddComponent<UIRootMap>();

			UIScreenMapBtns btns = Kit.UI("screen_map", root).AddComponent<UIScreenMapBtns>();
			btns.rootRef = r;
			Kit.Button("btn_level", btns.gameObject, btns.ClickLevel);
			Kit.Button("btn_coins", btns.gameObject, btns.ClickCoins);
			Kit.Button("btn_lives", btns.gameObject, btns.ClickLives);
			Kit.Button("btn_home", btns.gameObject, btns.ClickHome);
			Kit.Button("btn_shop", btns.gameObject, btns.ClickShop);

			r.blackRef = MenuParts.Black(root);
			r.inappRef = MenuParts.Window<UIWindowInApp>("win_coins", root, w => w.ClickClose);
			r.livesRef = MenuParts.Window<UIWindowLives>("win_lives", root, w => w.ClickClose);
			r.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}
	}
}
