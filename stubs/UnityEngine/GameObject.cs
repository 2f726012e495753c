// Stand-in for UnityEngine's GameObject: components, activation, tags and layers, lookups, messages and the Unity 4 shortcuts.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool m_Active = true;
		/// <summary>Set by Engine.MakeAsset on a root: it and everything under it stay out of the scene.</summary>
		internal bool asset;
		/// <summary>Set by DontDestroyOnLoad.</summary>
		internal bool keep;

		public string tag = "Untagged";
		public int layer;

		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }

		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform { m_GameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }

		public bool activeSelf { get { return m_Active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && m_Active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset { get { return transform.root.gameObject.asset; } }

		/// <summary>Active in the scene: its scripts get messages.</summary>
		internal bool IsLive { get { return activeInHierarchy && !IsAsset; } }

		/// <summary>Activating awakens and enables the scripts below, parents first; deactivating disables them and stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (m_Active == value) return;
			m_Active = value;
			Engine.Sync(this);
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		/// <summary>Adds the component (after any it requires); a script on an active scene object gets Awake and OnEnable at once.</summary>
		public Component AddComponent(Type componentType)
		{
			if (componentType == typeof(RectTransform))
			{
				if (!(transform is RectTransform))
				{
					Transform old = transform;
					transform = old.Upgrade();
					components[0] = transform;
					old.destroyed = true;
				}
				return transform;
			}
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = (Component)Activator.CreateInstance(componentType, true);
			c.m_GameObject = this;
			components.Add(c);
			Engine.SyncComponent(c);
			return c;
		}

		public T GetComponent<T>() { return components.OfType<T>().FirstOrDefault(); }

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }

		public T[] GetComponents<T>() { return components.OfType<T>().ToArray(); }

		/// <summary>Depth first over this object and its children, active objects only.</summary>
		public T GetComponentInChildren<T>() { return GetComponentsInChildren<T>(false).FirstOrDefault(); }

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			if (!includeInactive && !activeInHierarchy) return new T[0];
			return Tree(includeInactive).SelectMany(g => g.components.OfType<T>()).ToArray();
		}

		/// <summary>This object or the nearest parent (active ones only) that has one.</summary>
		public T GetComponentInParent<T>()
		{
			for (Transform t = transform; t != null; t = t.parent)
				if (t.gameObject.activeInHierarchy && t.gameObject.GetComponent<T>() is T c) return c;
			return default(T);
		}

		/// <summary>This object and those under it, parents first; inactive ones (and what is under them) only when all is set.</summary>
		internal List<GameObject> Tree(bool all)
		{
			List<GameObject> list = new List<GameObject>();
			Collect(this, all, list);
			return list;
		}

		static void Collect(GameObject g, bool all, List<GameObject> list)
		{
			if (!all && !g.m_Active) return;
			list.Add(g);
			foreach (Transform child in g.transform.children)
				Collect(child.gameObject, all, list);
		}

		/// <summary>Calls the method on every script of this (active) object; value, when given, is its argument.</summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			if (!activeInHierarchy) return;
			bool received = false;
			foreach (MonoBehaviour m in components.OfType<MonoBehaviour>().ToArray())
				received |= m.Send(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}

		/// <summary>The first active scene object with that name, or with that path ("a/b") when the name has a '/'.</summary>
		public static GameObject Find(string name)
		{
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy
				&& (name.StartsWith("/") ? "/" + Path(g) == name : ("/" + Path(g)).EndsWith("/" + name)));
		}

		static string Path(GameObject g)
		{
			return g.transform.parent == null ? g.name : Path(g.transform.parent.gameObject) + "/" + g.name;
		}

		public static GameObject FindWithTag(string tag)
		{
			return Engine.SceneObjects().FirstOrDefault(g => g.activeInHierarchy && g.tag == tag);
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindWithTag(tag); }

		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Collider2D collider2D { get { return GetComponent<Collider2D>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
	}
}
