// Stand-in for UnityEngine's Time, Input, Screen, Camera, Application, PlayerPrefs (JSON file), Resources and TextAsset,
// Debug, GUI.Label (GUIStyle) and Gizmos.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Text.Json;

namespace UnityEngine
{
	public static class Time
	{
		/// <summary>1/60 s times timeScale.</summary>
		public static float deltaTime { get; internal set; }
		public static float time { get { return (float)Engine.time; } }
		public static float timeSinceLevelLoad { get { return (float)(Engine.time - Engine.levelStart); } }
		public static float timeScale { get; set; } = 1f;
	}

	/// <summary>Mouse (button 0) and keys, fed by the player through Engine.SetMouse and Engine.PressKey.</summary>
	public static class Input
	{
		internal static bool pressed, pendingDown, pendingUp;
		static bool down, up;
		internal static HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>();
		static HashSet<KeyCode> keys = new HashSet<KeyCode>();

		/// <summary>In screen pixels, (0, 0) at the bottom left.</summary>
		public static Vector3 mousePosition { get; internal set; }

		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetMouseButton(int button) { return button == 0 && pressed; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		/// <summary>The presses and releases fed since the last frame become this frame's edges.</summary>
		internal static void NextFrame()
		{
			down = pendingDown;
			up = pendingUp;
			pendingDown = pendingUp = false;
			keys = pendingKeys;
			pendingKeys = new HashSet<KeyCode>();
		}

		internal static void Reset()
		{
			pressed = pendingDown = pendingUp = down = up = false;
			keys.Clear();
			pendingKeys.Clear();
			mousePosition = Vector3.zero;
		}
	}

	public static class Screen
	{
		public static int width { get; } = 1280;
		public static int height { get; } = 720;
		public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
	}

	/// <summary>An orthographic camera looking along its forward axis (+z unturned).</summary>
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5f;

		/// <summary>The first active, enabled camera whose object is tagged "MainCamera".</summary>
		public static Camera main
		{
			get { return Engine.behaviours.OfType<Camera>().FirstOrDefault(c => c.live && c.gameObject.tag == "MainCamera"); }
		}

		/// <summary>Screen pixels to world: half the height is orthographicSize; z is the distance in front of the camera.</summary>
		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = new Vector3((position.x / Screen.width * 2f - 1f) * w, (position.y / Screen.height * 2f - 1f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			float h = orthographicSize, w = h * Screen.width / Screen.height;
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			return new Vector3((local.x / w + 1f) / 2f * Screen.width, (local.y / h + 1f) / 2f * Screen.height, local.z);
		}
	}

	public static class Application
	{
		public static RuntimePlatform platform
		{
			get
			{
				return OperatingSystem.IsWindows() ? RuntimePlatform.WindowsPlayer
					: OperatingSystem.IsMacOS() ? RuntimePlatform.OSXPlayer : RuntimePlatform.LinuxPlayer;
			}
		}

		/// <summary>
		/// The game's internet is the server named by GAME_SERVER: one on this machine is always reachable, another one when a
		/// network interface is up.
		/// </summary>
		public static NetworkReachability internetReachability
		{
			get
			{
				Uri server = WWW.Server;
				bool local = server.IsLoopback || IPAddress.TryParse(server.Host, out IPAddress ip) && IPAddress.IsLoopback(ip);
				return local || NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable;
			}
		}

		public static int targetFrameRate { get; set; } = -1;

		/// <summary>Replaces the scene by the one the player builds under that name (at the end of the frame when called in one).</summary>
		public static void LoadLevel(string name) { Engine.LoadLevel(name); }

		/// <summary>Logs "[url] URL": the stand-in opens no browser.</summary>
		public static void OpenURL(string url) { Engine.Log("[url] " + url); }

		/// <summary>Logs "[quit]" and sets Engine.QuitRequested, on which the player ends.</summary>
		public static void Quit()
		{
			Engine.Log("[quit]");
			Engine.QuitRequested = true;
		}
	}

	/// <summary>Kept in the JSON file named by PLAYERPREFS_FILE (default ~/.unity-standin-playerprefs.json), written on every Set and on Save.</summary>
	public static class PlayerPrefs
	{
		sealed class Store
		{
			public Dictionary<string, int> ints { get; set; } = new Dictionary<string, int>();
			public Dictionary<string, string> strings { get; set; } = new Dictionary<string, string>();
		}

		static Store store = Read();

		static string FilePath
		{
			get
			{
				string file = Environment.GetEnvironmentVariable("PLAYERPREFS_FILE");
				return string.IsNullOrEmpty(file)
					? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".unity-standin-playerprefs.json") : file;
			}
		}

		static Store Read() { return File.Exists(FilePath) ? JsonSerializer.Deserialize<Store>(File.ReadAllText(FilePath)) : new Store(); }

		internal static void Load() { store = Read(); }

		public static void Save()
		{
			Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(FilePath)));
			File.WriteAllText(FilePath, JsonSerializer.Serialize(store));
		}

		public static bool HasKey(string key) { return store.ints.ContainsKey(key) || store.strings.ContainsKey(key); }

		public static int GetInt(string key, int defaultValue = 0) { return store.ints.TryGetValue(key, out int v) ? v : defaultValue; }

		public static string GetString(string key, string defaultValue = "") { return store.strings.TryGetValue(key, out string v) ? v : defaultValue; }

		/// <summary>A key holds one value of one type: setting it replaces a value of the other type.</summary>
		public static void SetInt(string key, int value)
		{
			store.strings.Remove(key);
			store.ints[key] = value;
			Save();
		}

		public static void SetString(string key, string value)
		{
			store.ints.Remove(key);
			store.strings[key] = value;
			Save();
		}
	}

	public static class Resources
	{
		/// <summary>The file Resources/PATH.* beside the program as a TextAsset, else the prefab registered under path; null if neither.</summary>
		public static Object Load(string path) { return Load(path, typeof(Object)); }

		/// <summary>As Load(path), null unless the result is a systemTypeInstance.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
			string file = Directory.Exists(dir) ? Directory.GetFiles(dir, Path.GetFileName(path) + ".*").FirstOrDefault() : null;
			Object found = file != null ? new TextAsset(File.ReadAllText(file)) { name = Path.GetFileName(path) }
				: Engine.prefabs.TryGetValue(path, out GameObject prefab) ? prefab : null;
			return systemTypeInstance.IsInstanceOfType(found) ? found : null;
		}
	}

	public class TextAsset : Object
	{
		internal TextAsset(string text) { this.text = text; }

		public string text { get; private set; }

		public override string ToString() { return text; }
	}

	public static class Debug
	{
		public static void Log(object message) { Engine.Log(message == null ? "Null" : message.ToString()); }
		public static void LogWarning(object message) { Log(message); }
		public static void LogError(object message) { Log(message); }
		public static void LogException(Exception exception) { Log(exception); }
	}

	public static class GUI
	{
		/// <summary>Records the text in Engine.GuiLabels.</summary>
		public static void Label(Rect position, string text) { Engine.GuiLabels.Add(text); }

		public static void Label(Rect position, string text, GUIStyle style) { Label(position, text); }
	}

	/// <summary>Text style for GUI.Label (the stand-in draws no text, so none of it is kept).</summary>
	public class GUIStyle
	{
	}

	/// <summary>Gizmos are drawn only in the editor's scene view; a player (and so the stand-in) draws none.</summary>
	public static class Gizmos
	{
		public static Color color { get; set; } = Color.white;

		public static void DrawSphere(Vector3 center, float radius) { }

		public static void DrawWireSphere(Vector3 center, float radius) { }
	}
}
