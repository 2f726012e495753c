// Stand-in for the Unity engine's player loop, plus the stand-in's own hooks (not Unity API) for the player, the scene builders
// and the tests: scenes, prefabs, frames, input, logging. See engine-contract.md.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>Scene builders by name, run by Application.LoadLevel.</summary>
		public static Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Where every log line goes (Debug.Log*, print, "[load] NAME", "[url] URL", "[quit]").</summary>
		public static Action<string> Log = Console.WriteLine;
		public static bool QuitRequested;
		/// <summary>The texts GUI.Label drew during the last frame's OnGUI.</summary>
		public static List<string> GuiLabels = new List<string>();

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly Dictionary<string, GameObject> prefabs = new Dictionary<string, GameObject>();
		static readonly List<(Object obj, double due)> doomed = new List<(Object, double)>();
		/// <summary>Scaled seconds, unscaled seconds (frames / 60) and the time of the last level load.</summary>
		internal static double time, realTime, levelStart;
		internal static int frame;
		static bool inFrame;
		static string pendingLevel;

		/// <summary>Resources.Load(path) returns prefab.</summary>
		public static void RegisterPrefab(string path, GameObject prefab) { prefabs[path] = prefab; }

		/// <summary>Takes go (and whatever is or will be parented under it) out of the scene: never awakened or updated, cloned by Instantiate.</summary>
		public static GameObject MakeAsset(GameObject go)
		{
			go.asset = true;
			objects.Remove(go);
			Sync(go);
			return go;
		}

		/// <summary>Every GameObject in the scene, inactive and DontDestroyOnLoad ones included, in creation order.</summary>
		public static IEnumerable<GameObject> SceneObjects() { return objects.Where(g => !g.destroyed && !g.IsAsset).ToList(); }

		/// <summary>Runs round(seconds * 60) frames.</summary>
		public static void Run(float seconds)
		{
			for (int i = (int)Math.Round(seconds * 60); i > 0; i--) Frame();
		}

		/// <summary>
		/// One frame of 1/60 s (times Time.timeScale): input, Start, OnMouseDown, Update, coroutines and invokes, animators,
		/// LateUpdate, OnGUI, then the destroys due and a level load asked for during the frame.
		/// </summary>
		public static void Frame()
		{
			inFrame = true;
			frame++;
			Time.deltaTime = 1f / 60f * Time.timeScale;
			time += Time.deltaTime;
			realTime += 1.0 / 60.0;
			Input.NextFrame();
			RunStarts();
			if (Input.GetMouseButtonDown(0)) MouseDown();
			Each("Update");
			foreach (Coroutine c in coroutines.ToArray())
				if (!c.done && Ready(c)) Step(c);
			coroutines.RemoveAll(c => c.done);
			foreach (Behaviour b in behaviours.ToArray())
				if (b is Animator a) a.Tick();
			Each("LateUpdate");
			GuiLabels.Clear();
			Each("OnGUI");
			Reap();
			inFrame = false;
			if (pendingLevel != null)
			{
				string level = pendingLevel;
				pendingLevel = null;
				Load(level);
			}
		}

		static void RunStarts()
		{
			for (bool again = true; again;)
			{
				again = false;
				foreach (Behaviour b in behaviours.ToArray())
					if (b is MonoBehaviour m && m.live && !m.started)
					{
						again = m.started = true;
						if (m.Send("Start", null, out object result) && result is IEnumerator routine) m.StartCoroutine(routine);
					}
			}
		}

		static void Each(string message)
		{
			foreach (Behaviour b in behaviours.ToArray())
				if (b is MonoBehaviour m && m.live && m.started) m.Send(message);
		}

		/// <summary>OnMouseDown to the nearest (lowest z) collider under the pressed point, outside the Ignore Raycast layer.</summary>
		static void MouseDown()
		{
			Camera cam = Camera.main;
			if (cam == null) return;
			Collider2D hit = Physics2D.Overlapping(cam.ScreenToWorldPoint(Input.mousePosition), 0f, ~(1 << 2))
				.OrderBy(c => c.transform.position.z).FirstOrDefault();
			if (hit != null) hit.gameObject.SendMessage("OnMouseDown", null, SendMessageOptions.DontRequireReceiver);
		}

		/// <summary>Feeds the mouse: position in screen pixels and whether button 0 is down.</summary>
		public static void SetMouse(Vector3 screenPos, bool pressed)
		{
			Input.mousePosition = screenPos;
			if (pressed && !Input.pressed) Input.pendingDown = true;
			if (!pressed && Input.pressed) Input.pendingUp = true;
			Input.pressed = pressed;
		}

		/// <summary>Input.GetKeyDown(key) is true during the next frame.</summary>
		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		/// <summary>For tests: everything destroyed at once, prefabs, input, time and GUI labels cleared, PlayerPrefs read again.</summary>
		public static void Reset()
		{
			foreach (GameObject g in objects.Where(g => g.transform.parent == null).ToList()) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			doomed.Clear();
			prefabs.Clear();
			GuiLabels.Clear();
			Input.Reset();
			time = realTime = levelStart = 0;
			frame = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			QuitRequested = false;
			pendingLevel = null;
			PlayerPrefs.Load();
		}

		/// <summary>During a frame the load waits for the frame's end, as Unity's does; outside a frame it happens at once.</summary>
		internal static void LoadLevel(string name)
		{
			if (inFrame) pendingLevel = name;
			else Load(name);
		}

		static void Load(string name)
		{
			if (!Scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' (-1) couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject g in SceneObjects().Where(g => g.transform.parent == null && !g.keep).ToList()) DestroyNow(g);
			levelStart = time;
			Log("[load] " + name);
			Scenes[name]();
		}

		/// <summary>Brings the scripts under go in line with their activation: Awake, OnEnable, OnDisable, coroutines stopped.</summary>
		internal static void Sync(GameObject go)
		{
			foreach (GameObject g in go.Tree(true))
				foreach (Component c in g.components.ToArray())
					SyncComponent(c);
		}

		internal static void SyncComponent(Component c)
		{
			if (c.dying || c.destroyed) return;
			if (c is MonoBehaviour m)
			{
				if (c.gameObject.IsLive && !m.awoken)
				{
					m.awoken = true;
					m.Send("Awake");
				}
				if (!c.gameObject.IsLive) StopCoroutines(m, k => !k.invoke);
			}
			bool want = c.gameObject.IsLive && (!(c is Behaviour b) || b.enabled);
			if (want != c.live) c.SetLive(want);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method, bool invoke)
		{
			if (routine == null || !invoke && !owner.gameObject.IsLive)
			{
				Debug.LogError("Coroutine '" + method + "' couldn't be started" + (routine == null ? "!"
					: " because the the game object '" + owner.name + "' is inactive!"));
				return null;
			}
			Coroutine c = new Coroutine { owner = owner, routine = routine, method = method, invoke = invoke };
			coroutines.Add(c);
			Step(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in coroutines)
				if (c.owner == (object)owner && which(c)) c.done = true;
		}

		/// <summary>Runs the coroutine to its next yield and records what it waits for.</summary>
		static void Step(Coroutine c)
		{
			object y;
			try
			{
				if (!c.routine.MoveNext())
				{
					c.done = true;
					if (c.waiter != null && !c.waiter.done) Step(c.waiter);
					return;
				}
				y = c.routine.Current;
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				c.done = true;
				return;
			}
			if (y is IEnumerator nested) y = StartCoroutine(c.owner, nested, null, false);
			c.wait = y;
			c.waitFrame = frame;
			if (y is WaitForSeconds w) c.until = time + w.seconds;
			if (y is Coroutine k) k.waiter = c;
		}

		/// <summary>
		/// Whether a coroutine may go on (never in the frame it yielded): null and other values after a frame, WaitForSeconds after
		/// its scaled time, a coroutine when it has ended, a WWW when its request is done (the frame waits for it).
		/// </summary>
		static bool Ready(Coroutine c)
		{
			if (frame <= c.waitFrame) return false;
			switch (c.wait)
			{
				case WaitForSeconds _:
					return time >= c.until - 1e-6;
				case Coroutine k:
					return k.done;
				case WWW www:
					www.Wait();
					return true;
				default:
					return true;
			}
		}

		internal static void Doom(Object obj, float delay) { doomed.Add((obj, time + delay)); }

		/// <summary>The destroys that are due, including those asked for by OnDisable/OnDestroy meanwhile.</summary>
		static void Reap()
		{
			for (List<(Object obj, double due)> due; (due = doomed.Where(d => d.due <= time + 1e-6).ToList()).Count > 0;)
			{
				doomed.RemoveAll(due.Contains);
				foreach ((Object obj, double _) in due) DestroyNow(obj);
			}
		}

		/// <summary>Destroys an object now: a GameObject with everything under it, or one component (a Transform cannot be).</summary>
		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed || obj is Transform) return;
			if (obj is Component single)
			{
				Kill(new[] { single });
				single.gameObject.components.Remove(single);
				return;
			}
			if (obj is GameObject go)
			{
				List<GameObject> tree = go.Tree(true);
				Kill(tree.SelectMany(g => g.components).ToArray());
				go.transform.Link(null);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					objects.Remove(g);
				}
				return;
			}
			obj.destroyed = true;
		}

		/// <summary>OnDisable then OnDestroy (for scripts that were awake), coroutines and invokes stopped, then gone.</summary>
		static void Kill(Component[] list)
		{
			foreach (Component c in list) c.dying = true;
			foreach (Component c in list)
			{
				if (c.live) c.SetLive(false);
				if (c is MonoBehaviour m)
				{
					if (m.awoken) m.Send("OnDestroy");
					StopCoroutines(m, k => true);
				}
			}
			foreach (Component c in list)
			{
				c.destroyed = true;
				if (c is Behaviour b) behaviours.Remove(b);
			}
		}
	}
}
