// Parts the menu scenes share, as the editor's prefabs would hold them: the fader, the backdrop and the windows.
using System;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GamePlayer.Scenes
{
	static class MenuParts
	{
		/// <summary>The full-screen cover: a black image whose fill the fader animates.</summary>
		public static UIScreenFader Fader(GameObject parent)
		{
			Image img = Kit.Image("fader", parent);
			img.color = Color.black;
			return img.gameObject.AddComponent<UIScreenFader>();
		}

		/// <summary>The dimmed backdrop behind windows, hidden at first; a tap on it closes what it covers.</summary>
		public static UIScreenBlack Black(GameObject parent)
		{
			Button b = Kit.Button("btn_backdrop", parent, null);
			b.gameObject.SetActive(false);
			b.GetComponent<Image>().color = new Color(0f, 0f, 0f, 0.6f);
			Kit.Visibility(b.gameObject);
			UIScreenBlack black = b.gameObject.AddComponent<UIScreenBlack>();
			b.onClick.AddPersistentListener(black.ClickClose);
			return black;
		}

		/// <summary>A hidden UI object with the isVisible animator and the script T.</summary>
		public static T Hidden<T>(string name, GameObject parent) where T : Component
		{
			GameObject go = Kit.UI(name, parent);
			go.SetActive(false);
			Kit.Visibility(go);
			return go.AddComponent<T>();
		}

		/// <summary>A hidden window "win_X" with the isVisible animator and its close button "btn_close_X".</summary>
		public static T Window<T>(string name, GameObject parent, Func<T, UnityAction> close) where T : Component
		{
			T w = Hidden<T>(name, parent);
			Kit.Button(name.Replace("win_", "btn_close_"), w.gameObject, close(w));
			return w;
		}

		/// <summary>A hidden UIWindow whose rootRef is the root it sits in.</summary>
		public static T Window<T>(string name, GameObject root) where T : UIWindow
		{
			T w = Hidden<T>(name, root);
			w.rootRef = root;
			return w;
		}

		/// <summary>The info window: its message and the OK button.</summary>
		public static UIWindowInfo Info(GameObject parent)
		{
			UIWindowInfo info = Window<UIWindowInfo>("win_info", parent, w => w.ClickClose);
			info.txt = Kit.Label("txt_info", info.gameObject);
			Kit.Button("btn_ok", info.gameObject, info.ClickOk);
			return info;
		}
	}
}
