// Scene 0_intro: the skip button, the voucher field and the fader.
using UnityEngine;
using UnityEngine.UI;

namespace GamePlayer.Scenes
{
	public static class IntroScene
	{
		public const string Name = "0_intro";

		public static void Build()
		{
			Kit.Camera();
			GameObject root = Kit.Root("UIRootIntro");
			UIRootIntro intro = root.AddComponent<UIRootIntro>();
			intro.input = Kit.UI("input_voucher", root).AddComponent<InputField>();
			Kit.Button("btn_voucher", root, intro.ClickVoucher);
			Kit.Button("btn_skip", root, intro.ClickSkip);
			// The fader is made last, so as the root's last child it is drawn over the voucher
			// field and both buttons when it covers the screen.
			intro.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}
	}
}
