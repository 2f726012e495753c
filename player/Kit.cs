// Builder kit: what the editor's scene and prefab data would hold, made in code (placeholders for art and sound).
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;
using Zalmera;

namespace GamePlayer
{
	public static class Kit
	{
		/// <summary>A root object, inactive until the builder activates it (Awake then runs with the fields set).</summary>
		public static GameObject Root(string name)
		{
			var go = new GameObject(name);
			go.SetActive(false);
			return go;
		}

		/// <summary>A child at local x,y.</summary>
		public static GameObject Obj(string name, GameObject parent, float x = 0f, float y = 0f)
		{
			var go = new GameObject(name);
			if (parent != null)
				go.transform.SetParent(parent.transform, false);
			go.transform.localPosition = new Vector3(x, y, 0f);
			return go;
		}

		/// <summary>A UI child (RectTransform) at local x,y.</summary>
		public static GameObject UI(string name, GameObject parent, float x = 0f, float y = 0f)
		{
			GameObject go = Obj(name, parent, x, y);
			go.AddComponent<RectTransform>();
			return go;
		}

		public static Text Label(string name, GameObject parent, string text = "")
		{
			Text t = UI(name, parent).AddComponent<Text>();
			t.text = text;
			return t;
		}

		public static Image Image(string name, GameObject parent)
		{
			Image img = UI(name, parent).AddComponent<Image>();
			img.sprite = Blank(name);
			return img;
		}

		public static Button Button(string name, GameObject parent, UnityAction onClick)
		{
			GameObject go = UI(name, parent);
			go.AddComponent<Image>().sprite = Blank(name);
			Button b = go.AddComponent<Button>();
			if (onClick != null)
				b.onClick.AddPersistentListener(onClick);
			return b;
		}

		/// <summary>Animator with the "isVisible" bool: true plays "In", false plays "Out", whose end sends CompleteOut.</summary>
		public static Animator Visibility(GameObject go, float seconds = 0.3f)
		{
			Animator a = go.AddComponent<Animator>();
			a.AddState("In", seconds);
			a.AddState("Out", seconds, "CompleteOut");
			a.AddTransition("isVisible", true, "In");
			a.AddTransition("isVisible", false, "Out");
			return a;
		}

		/// <summary>A blank placeholder picture.</summary>
		public static Sprite Blank(string name, float width = 1f, float height = 1f)
		{
			Sprite s = Sprite.Create(new Texture2D((int)(width * 100), (int)(height * 100)), new Rect(0, 0, width * 100, height * 100), new Vector2(0.5f, 0.5f), 100f);
			s.name = name;
			return s;
		}

		/// <summary>A world sprite of width x height units (blank picture).</summary>
		public static SpriteRenderer Picture(GameObject go, float width, float height)
		{
			SpriteRenderer sr = go.AddComponent<SpriteRenderer>();
			sr.sprite = Blank(go.name, width, height);
			return sr;
		}

		/// <summary>A silent clip of that name and length.</summary>
		public static AudioClip Clip(string name, float seconds = 1f)
		{
			return AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
		}

		static AudioClip[] Clips(params string[] names)
		{
			return names.Select(n => Clip(n, n.StartsWith("main") || n == "ingame" ? 60f : 1f)).ToArray();
		}

		static string[] Numbered(string name, int from, int to)
		{
			return Enumerable.Range(from, to - from).Select(i => name + i).ToArray();
		}

		/// <summary>A prefab: an asset outside the scene, registered for Resources.Load under path when one is given.</summary>
		public static GameObject Prefab(string name, string path = null)
		{
			GameObject go = Engine.MakeAsset(new GameObject(name));
			if (path != null)
				Engine.RegisterPrefab(path, go);
			return go;
		}

		/// <summary>The main camera (orthographic, bottom-left of the view at 0,0) with Cam2D.</summary>
		public static Camera Camera()
		{
			GameObject go = Root("Main Camera");
			go.tag = "MainCamera";
			Camera cam = go.AddComponent<Camera>();
			cam.orthographic = true;
			cam.orthographicSize = 3.6f;
			go.transform.position = new Vector3(6.4f, 3.6f, -10f);
			go.AddComponent<Cam2D>();
			go.SetActive(true);
			return cam;
		}

		/// <summary>
		/// The long-lived managers, made once by the first scene that needs them and kept with DontDestroyOnLoad, in the order
		/// in which each finds the ones its Awake uses.
		/// </summary>
		public static void Managers()
		{
			if (SaveManager.Instance != null)
				return;
			Manager<TextManager>();
			SoundManager sound = Manager<SoundManager>(s =>
			{
				s.audioBgs = Clips("main_menu", "ingame", "high_score", "medium_score", "low_score");
				s.audioEffs = Clips(new[] { "miss", "new_life", "wood_arm" }.Concat(Numbered("coin", 1, 5)).Concat(Numbered("wood_shatter", 1, 3)).ToArray());
				s.audioVoices = Clips(Numbered("great_job", 1, 2).Concat(Numbered("nice_work", 1, 2)).Concat(Numbered("start", 1, 3))
					.Concat(Numbered("miss", 1, 6)).Concat(Numbered("insane", 1, 3)).ToArray());
			});
			Manager<SocialManager>(s =>
			{
				s.FB_PERMISIONS = "public_profile,email,user_friends";
				s.FB_QUERY = "/me?fields=id,name,email,friends";
			});
			Manager<BackendManager>();
			Manager<AdsManager>();
			Manager<SaveManager>();
		}

		static T Manager<T>(Action<T> set = null) where T : MonoBehaviour
		{
			GameObject go = Root(typeof(T).Name);
			T m = go.AddComponent<T>();
			if (set != null)
				set(m);
			UnityEngine.Object.DontDestroyOnLoad(go);
			go.SetActive(true);
			return m;
		}
	}
}
