// The player's commands (load, look, click, tap, hold, drag, type, key, wait, quit) over the engine stand-in.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GamePlayer
{
	public static class Player
	{
		/// <summary>Registers every builder (a static class in GamePlayer.Scenes with a const Name and a static Build) and loads the scene.</summary>
		public static void Start(string scene)
		{
			// The scene table is rebuilt from scratch on each start and keyed by each builder's
			// Name value, so two builders with the same Name leave only the one met later in
			// GetTypes order.
			Engine.Scenes = new Dictionary<string, Action>();
			// The namespace must match exactly, so builders in a nested namespace such as
			// GamePlayer.Scenes.X are not registered.
			foreach (Type t in typeof(Player).Assembly.GetTypes().Where(t => t.Namespace == "GamePlayer.Scenes"))
			{
				FieldInfo name = t.GetField("Name");
				// CreateDelegate to Action throws ArgumentException when Build takes parameters or
				// returns a value; nothing here catches it, so such a builder stops the start.
				MethodInfo build = t.GetMethod("Build", BindingFlags.Public | BindingFlags.Static);
				if (name != null && build != null)
					Engine.Scenes[(string)name.GetValue(null)] = (Action)build.CreateDelegate(typeof(Action));
			}
			Application.LoadLevel(scene);
			// As after every command below, one frame runs after the load so the new scene gets
			// its first frame before any command is read.
			Engine.Frame();
		}

		/// <summary>Runs one command line; false on quit.</summary>
		public static bool Execute(string line)
		{
			// Runs of spaces collapse into one separator, so "tap  1.5 2" gives three words; tabs
			// are not separators.
			string[] a = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
			// Blank lines and lines starting with # are comments and keep the player running.
			if (a.Length == 0 || a[0].StartsWith("#"))
				return true;
			try
			{
				// A command given too few words fails on a[1], a[2] or a[3] with
				// IndexOutOfRangeException, which the catch below logs.
				switch (a[0])
				{
					case "load": Application.LoadLevel(a[1]); Engine.Frame(); break;
					case "look": Engine.Log(Look()); break;
					case "click": Click(a[1]); break;
					case "tap": Tap(F(a[1]), F(a[2])); break;
					case "hold": Hold(F(a[1]), F(a[2]), F(a[3])); break;
					case "drag": Drag(a[1], F(a[2]), F(a[3])); break;
					// Every word after the field name is joined with single spaces, so "type name
					// hello   world" writes "hello world", and "type name" writes an empty text.
					case "type": Find<InputField>(a[1]).text = string.Join(" ", a.Skip(2)); Engine.Frame(); break;
					// The key name is matched ignoring case; an unknown name throws
					// ArgumentException.
					case "key": Engine.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), a[1], true)); Engine.Frame(); break;
					case "wait": Engine.Run(F(a[1])); break;
					case "quit": return false;
					default: Engine.Log("? unknown command: " + a[0]); break;
				}
			}
			catch (Exception e) when (e is IndexOutOfRangeException || e is FormatException || e is ArgumentException || e is KeyNotFoundException)
			{
				// Only these four exception types become a "? message" log line; any other
				// exception leaves Execute.
				Engine.Log("? " + e.Message);
			}
			// Any command can end the session when the game itself asks to quit during it.
			return !Engine.QuitRequested;
		}

		static float F(string s)
		{
			// Invariant culture makes "1.5" read the same on every system locale.
			return float.Parse(s, CultureInfo.InvariantCulture);
		}

		/// <summary>The active component of type T on the object named name (the last one built when several share it).</summary>
		public static T Find<T>(string name) where T : Component
		{
			// Objects lacking a T are skipped, and among the active matches the last one in
			// SceneObjects order wins.
			T found = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy)
				.Select(g => g.GetComponent<T>()).LastOrDefault(c => c != null);
			if (found == null)
				throw new KeyNotFoundException("no active " + typeof(T).Name + " named " + name);
			return found;
		}

		public static void Click(string name)
		{
			// Unlike Find, a button whose component is disabled is passed over, and onClick is
			// invoked directly rather than through a pointer event.
			Button b = Engine.SceneObjects().Where(g => g.name == name && g.activeInHierarchy)
				.Select(g => g.GetComponent<Button>()).LastOrDefault(c => c != null && c.enabled);
			if (b == null)
				throw new KeyNotFoundException("no active button named " + name);
			b.onClick.Invoke();
			Engine.Frame();
		}

		/// <summary>
		/// Press and release each get their own frame, at the same screen pixel.
		/// </summary>
		public static void Tap(float x, float y)
		{
			Engine.SetMouse(new Vector3(x, y, 0), true);
			Engine.Frame();
			Engine.SetMouse(new Vector3(x, y, 0), false);
			Engine.Frame();
		}

		/// <summary>
		/// The button stays down for the whole run of the given seconds, then one more frame sees
		/// the release.
		/// </summary>
		public static void Hold(float x, float y, float seconds)
		{
			Engine.SetMouse(new Vector3(x, y, 0), true);
			Engine.Run(seconds);
			Engine.SetMouse(new Vector3(x, y, 0), false);
			Engine.Frame();
		}

		/// <summary>Drags the UI item named name and drops it at screen pixel x,y, through its drag handlers.</summary>
		public static void Drag(string name, float x, float y)
		{
			// Transform is used because every object has one, so any active object with that name
			// can be dragged.
			GameObject go = Find<Transform>(name).gameObject;
			// The drag starts at the object's own screen position through the main camera.
			Vector3 from = Camera.main.WorldToScreenPoint(go.transform.position);
			var data = new PointerEventData(null) { position = from, pressPosition = from };
			Engine.SetMouse(from, true);
			Engine.Frame();
			// Sequence: press and a frame, begin drag and a frame, move plus drag and a frame, end
			// drag, then release and a final frame; handlers are called only on the object's own
			// components, not on its parents or children.
			foreach (IBeginDragHandler h in go.GetComponents<Component>().OfType<IBeginDragHandler>())
				h.OnBeginDrag(data);
			Engine.Frame();
			// The position is moved before OnDrag so the drag and end handlers read the drop
			// point.
			data.position = new Vector2(x, y);
			Engine.SetMouse(new Vector3(x, y, 0), true);
			foreach (IDragHandler h in go.GetComponents<Component>().OfType<IDragHandler>())
				h.OnDrag(data);
			Engine.Frame();
			foreach (IEndDragHandler h in go.GetComponents<Component>().OfType<IEndDragHandler>())
				h.OnEndDrag(data);
			Engine.SetMouse(new Vector3(x, y, 0), false);
			Engine.Frame();
		}

		/// <summary>The screen: each active object that shows something, GUI labels and playing sounds.</summary>
		public static string Look()
		{
			var sb = new StringBuilder();
			// Only roots are walked here; LookAt reaches their children.
			foreach (GameObject root in Engine.SceneObjects().Where(g => g.transform.parent == null))
				LookAt(root.transform, 0, sb);
			foreach (string label in Engine.GuiLabels)
				sb.AppendLine("gui: " + label);
			foreach (AudioSource s in Engine.SceneObjects().SelectMany(g => g.GetComponents<AudioSource>()).Where(s => s.isPlaying && s.clip != null))
				sb.AppendLine("sound: " + s.clip.name);
			// TrimEnd drops the last newline; with nothing to show the result is an empty string.
			return sb.ToString().TrimEnd();
		}

		/// <summary>
		/// Each level of depth indents two spaces, and a hidden object returns before its children,
		/// so its whole subtree is left out.
		/// </summary>
		static void LookAt(Transform t, int depth, StringBuilder sb)
		{
			// Inactive objects and those moved off the left of the screen (hidden pages) are not seen.
			if (!t.gameObject.activeSelf || t.position.x < -1f)
				return;
			var parts = new List<string>();
			foreach (Component c in t.GetComponents<Component>())
			{
				// Disabled behaviours show nothing; a SpriteRenderer is not a Behaviour, so its
				// enabled flag is checked in its own branch.
				if (c is Behaviour b && !b.enabled)
					continue;
				// A Text's colour is printed only when it is neither white nor black; an Image
				// appears only when partly filled or tinted, e.g. fill 0.25 and white gives
				// "[image fill 0.25]".
				if (c is Text text)
					parts.Add("\"" + text.text + "\"" + (text.color != Color.white && text.color != Color.black ? " " + C(text.color) : ""));
				else if (c is InputField input)
					parts.Add("[input \"" + input.text + "\"]");
				else if (c is Button)
					parts.Add("[button]");
				else if (c is Image img && (img.fillAmount < 1f || img.color != Color.white))
					parts.Add("[image" + (img.fillAmount < 1f ? " fill " + img.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) : "") + (img.color != Color.white ? " " + C(img.color) : "") + "]");
				else if (c is SpriteRenderer sr && sr.enabled)
					parts.Add("[sprite @ " + t.position.x.ToString("0.00", CultureInfo.InvariantCulture) + "," + t.position.y.ToString("0.00", CultureInfo.InvariantCulture) + (sr.color != Color.white ? " " + C(sr.color) : "") + "]");
				else if (c is TextMesh tm)
					parts.Add("\"" + tm.text + "\"");
			}
			// An object with nothing to show writes no line, but its children are still walked at
			// depth+1, so indentation follows the hierarchy rather than the printed lines.
			if (parts.Count > 0)
				sb.Append(' ', depth * 2).Append(t.name).Append(' ').AppendLine(string.Join(" ", parts));
			foreach (Transform child in t)
				LookAt(child, depth + 1, sb);
		}

		static string C(Color c)
		{
			// Channels are 0..1 with up to two decimals: (1, 1, 0.6, 0.5) prints
			// "rgba(1,1,0.6,0.5)".
			return string.Format(CultureInfo.InvariantCulture, "rgba({0:0.##},{1:0.##},{2:0.##},{3:0.##})", c.r, c.g, c.b, c.a);
		}
	}
}
