// Scene 5_gifts: the spinning wheel (its prize marks turn with it), the backdrop, the info window and the fader.
using UnityEngine;

namespace GamePlayer.Scenes
{
	public static class GiftsScene
	{
		public const string Name = "5_gifts";

		public static void Build()
		{
			Kit.Camera();
			GameObject wheel = Kit.Root("wheel");
			wheel.transform.position = new Vector3(6.4f, 3.6f, 0f);
			Kit.Picture(wheel, 4f, 4f);
			wheel.AddComponent<WheelSpin>();
			for (int i = 0; i < 4; i++)
				Kit.Picture(Kit.Obj("prize" + i, wheel, 1.5f * (float)System.Math.Cos(i * Mathf.PI / 2), 1.5f * (float)System.Math.Sin(i * Mathf.PI / 2)), 0.5f, 0.5f);
			wheel.SetActive(true);

			GameObject root = Kit.Root("UIRootGifts");
			UIRootGifts r = root.AddComponent<UIRootGifts>();
			r.blackRef = MenuParts.Black(root);
			r.infoRef = MenuParts.Info(root);
			r.faderRef = MenuParts.Fader(root);
			root.SetActive(true);
		}
	}
}
