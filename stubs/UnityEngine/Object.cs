// Stand-in for UnityEngine's Object, Component and Behaviour: identity, destroyed-equals-null, Instantiate (tree clone with
// serialized fields copied and in-tree references re-pointed), Destroy, DontDestroyOnLoad, FindObjectsOfType.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using UnityEngine.Events;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		readonly int id = ++lastId;
		string m_Name = "";
		/// <summary>Set when Destroy takes effect; from then on the object compares equal to null.</summary>
		[NonSerialized] internal bool destroyed;

		public virtual string name { get { return m_Name; } set { m_Name = value; } }

		public int GetInstanceID() { return id; }

		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		static bool Alive(Object o) { return !ReferenceEquals(o, null) && !o.destroyed; }

		/// <summary>Destroyed objects and null are all equal; live objects are equal only to themselves.</summary>
		public static bool operator ==(Object a, Object b) { return Alive(a) == Alive(b) && (!Alive(a) || ReferenceEquals(a, b)); }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return Alive(o); }

		/// <summary>A copy of a GameObject (or of the GameObject of a Component, returning the matching component) placed in the scene.</summary>
		public static Object Instantiate(Object original) { return Clone(original, null, Quaternion.identity); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Clone(original, position, rotation); }

		/// <summary>Destroys obj at the end of the frame in which t seconds (scaled) have passed; a Component is removed from its object.</summary>
		public static void Destroy(Object obj, float t = 0f)
		{
			if (obj) Engine.Doom(obj, t);
		}

		/// <summary>Keeps the root of target's hierarchy through Application.LoadLevel.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			(target as GameObject ?? ((Component)target).gameObject).keep = true;
		}

		/// <summary>Every object of that type on active scene objects, as an array of that element type.</summary>
		public static Object[] FindObjectsOfType(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject g in Engine.SceneObjects())
				if (g.activeInHierarchy)
					found.AddRange(type.IsInstanceOfType(g) ? new Object[] { g } : g.components.Where(type.IsInstanceOfType));
			Object[] result = (Object[])Array.CreateInstance(type, found.Count);
			found.CopyTo(result);
			return result;
		}

		public static Object FindObjectOfType(Type type) { return FindObjectsOfType(type).FirstOrDefault(); }

		static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject src = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy = CopyTree(src, null, map);
			foreach (KeyValuePair<Object, Object> pair in map)
				if (pair.Key is Component)
					CopyFields(pair.Key, pair.Value, map);
			copy.name = src.name + "(Clone)";
			copy.transform.localPosition = position ?? src.transform.position;
			copy.transform.localRotation = position.HasValue ? rotation : src.transform.rotation;
			Engine.Sync(copy);
			return original is GameObject ? copy : map[original];
		}

		/// <summary>New objects and blank components mirroring src's tree, recorded in map; nothing is awakened yet.</summary>
		static GameObject CopyTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.name) { tag = src.tag, layer = src.layer };
			g.m_Active = src.activeSelf;
			if (src.transform is RectTransform) g.AddComponent<RectTransform>();
			map[src] = g;
			map[src.transform] = g.transform;
			foreach (Component c in src.components)
			{
				if (c is Transform || c.dying) continue;
				Component d = (Component)Activator.CreateInstance(c.GetType(), true);
				d.m_GameObject = g;
				g.components.Add(d);
				map[c] = d;
			}
			if (parent != null) g.transform.Link(parent);
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, g.transform, map);
			return g;
		}

		/// <summary>
		/// Copies what Unity serializes: every field of the engine's own types (except [NonSerialized] runtime state), and the public or
		/// [SerializeField] fields of serializable types in the game's classes.
		/// </summary>
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (EngineType(t) || (f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && Serializable(f.FieldType)))
						f.SetValue(dst, CopyValue(f.GetValue(src), map));
		}

		static bool EngineType(Type t) { return t.Assembly == typeof(Object).Assembly; }

		static bool Serializable(Type t)
		{
			if (t.IsArray) return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsPrimitive || t.IsEnum || t == typeof(string) || EngineType(t) || typeof(Object).IsAssignableFrom(t)
				|| t.IsSerializable && t.Assembly != typeof(object).Assembly && !typeof(Delegate).IsAssignableFrom(t);
		}

		/// <summary>References into the cloned tree go to the clones; collections and serializable objects are copied deeply.</summary>
		static object CopyValue(object v, Dictionary<Object, Object> map)
		{
			switch (v)
			{
				case null:
				case string _:
					return v;
				case Object o:
					return map.TryGetValue(o, out Object n) ? n : o;
				case UnityEventBase e:
					return e.CloneFor(x => x is Object o && map.TryGetValue(o, out Object n) ? n : x);
				case Array a:
					Array array = (Array)a.Clone();
					for (int i = 0; i < a.Length; i++) array.SetValue(CopyValue(a.GetValue(i), map), i);
					return array;
				case IList list when v.GetType().IsGenericType:
					IList copy = (IList)Activator.CreateInstance(v.GetType());
					foreach (object item in list) copy.Add(CopyValue(item, map));
					return copy;
				case IDictionary dict when v.GetType().IsGenericType:
					IDictionary dcopy = (IDictionary)Activator.CreateInstance(v.GetType());
					foreach (DictionaryEntry entry in dict) dcopy.Add(entry.Key, CopyValue(entry.Value, map));
					return dcopy;
			}
			Type t = v.GetType();
			if (t.IsValueType || !EngineType(t) && !(t.IsSerializable && t.Assembly != typeof(object).Assembly) || v is Delegate) return v;
			object clone = t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
				? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);
			CopyFields(v, clone, map);
			return clone;
		}
	}

	/// <summary>A part of a GameObject; the lookups and messages forward to it.</summary>
	public class Component : Object
	{
		[NonSerialized] internal GameObject m_GameObject;
		/// <summary>Whether the engine last saw it active and enabled (OnEnable sent, for scripts).</summary>
		[NonSerialized] internal bool live;
		/// <summary>Set while its destruction runs, so that it is not enabled again.</summary>
		[NonSerialized] internal bool dying;

		public GameObject gameObject { get { return m_GameObject; } }
		public Transform transform { get { return m_GameObject.transform; } }
		public override string name { get { return m_GameObject.name; } set { m_GameObject.name = value; } }
		public string tag { get { return m_GameObject.tag; } set { m_GameObject.tag = value; } }

		public T GetComponent<T>() { return m_GameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_GameObject.GetComponent(type); }
		public T[] GetComponents<T>() { return m_GameObject.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return m_GameObject.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>(bool includeInactive = false) { return m_GameObject.GetComponentsInChildren<T>(includeInactive); }
		public T GetComponentInParent<T>() { return m_GameObject.GetComponentInParent<T>(); }

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			m_GameObject.SendMessage(methodName, value, options);
		}

		public AudioSource audio { get { return m_GameObject.audio; } }
		public Renderer renderer { get { return m_GameObject.renderer; } }
		public Collider collider { get { return m_GameObject.collider; } }
		public Collider2D collider2D { get { return m_GameObject.collider2D; } }
		public Rigidbody rigidbody { get { return m_GameObject.rigidbody; } }
		public Animation animation { get { return m_GameObject.animation; } }

		/// <summary>Called by the engine when the component starts or stops being active and enabled.</summary>
		internal virtual void SetLive(bool on) { live = on; }
	}

	/// <summary>A component that can be enabled and disabled.</summary>
	public class Behaviour : Component
	{
		bool m_Enabled = true;
		[NonSerialized] bool registered;

		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (m_Enabled == value) return;
				m_Enabled = value;
				Engine.SyncComponent(this);
			}
		}

		/// <summary>The engine's per-frame lists hold a behaviour from the first time it is live.</summary>
		internal override void SetLive(bool on)
		{
			base.SetLive(on);
			if (on && !registered)
			{
				registered = true;
				Engine.behaviours.Add(this);
			}
		}
	}
}
