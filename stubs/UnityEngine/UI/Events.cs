// Stand-in for UnityEngine.Events (UnityEvent, UnityAction) and UnityEngine.EventSystems (pointer/drag handlers, PointerEventData, EventTrigger).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	/// <summary>
	/// The listener lists of an event. Persistent calls (those the editor wires; builders add them with AddPersistentListener)
	/// run first, survive RemoveAllListeners and are carried to clones; runtime listeners (AddListener) are not.
	/// </summary>
	public abstract class UnityEventBase
	{
		internal readonly List<Delegate> persistent = new List<Delegate>(), runtime = new List<Delegate>();

		/// <summary>Removes the runtime listeners; persistent calls stay, as in Unity.</summary>
		public void RemoveAllListeners() { runtime.Clear(); }

		/// <summary>A snapshot of the calls, so listeners may add or remove listeners while the event runs.</summary>
		protected List<Delegate> Calls()
		{
			List<Delegate> calls = new List<Delegate>(persistent);
			calls.AddRange(runtime);
			return calls;
		}

		/// <summary>
		/// The event for an instantiated copy: the persistent calls only, each bound to remap(its target), so that calls on
		/// objects inside the cloned tree go to their clones. For the engine's Instantiate.
		/// </summary>
		internal UnityEventBase CloneFor(Func<object, object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (Delegate d in persistent)
				copy.persistent.Add(d.Target == null ? d : Delegate.CreateDelegate(d.GetType(), remap(d.Target), d.Method));
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { runtime.Add(call); }
		public void RemoveListener(UnityAction call) { runtime.Remove(call); }

		/// <summary>Wires a call as the editor would (UnityEditor's UnityEventTools.AddPersistentListener).</summary>
		public void AddPersistentListener(UnityAction call) { persistent.Add(call); }

		public void Invoke()
		{
			foreach (UnityAction call in Calls()) call();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void AddListener(UnityAction<T0> call) { runtime.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { runtime.Remove(call); }
		public void AddPersistentListener(UnityAction<T0> call) { persistent.Add(call); }

		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> call in Calls()) call(arg0);
		}
	}
}

namespace UnityEngine.EventSystems
{
	using UnityEngine.Events;

	public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
	public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
	public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
	public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
	public interface IDragHandler { void OnDrag(PointerEventData eventData); }
	public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

	/// <summary>The scene's event system; the last one enabled is current.</summary>
	public class EventSystem : MonoBehaviour
	{
		public static EventSystem current { get; private set; }

		void OnEnable() { current = this; }
	}

	public class BaseEventData
	{
		protected readonly EventSystem m_EventSystem;

		public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
	}

	/// <summary>A pointer event: the caller (the player's input) fills in the screen position and what is under it.</summary>
	public class PointerEventData : BaseEventData
	{
		public Vector2 position, pressPosition;
		public GameObject pointerEnter;

		/// <summary>The camera of the canvas pressed; null for a screen-space overlay canvas.</summary>
		public Camera pressEventCamera { get; set; }

		public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
	}

	public enum EventTriggerType
	{
		PointerEnter, PointerExit, PointerDown, PointerUp, PointerClick, Drag, Drop, Scroll, UpdateSelected, Select,
		Deselect, Move, InitializePotentialDrag, BeginDrag, EndDrag, Submit, Cancel
	}

	/// <summary>Runs the callbacks of the entries whose eventID matches each pointer event it receives.</summary>
	public class EventTrigger : MonoBehaviour, IPointerDownHandler, IPointerUpHandler
	{
		[Serializable]
		public class TriggerEvent : UnityEvent<BaseEventData> { }

		[Serializable]
		public class Entry
		{
			public EventTriggerType eventID = EventTriggerType.PointerEnter;
			public TriggerEvent callback = new TriggerEvent();
		}

		public List<Entry> delegates;

		void Execute(EventTriggerType id, BaseEventData eventData)
		{
			if (delegates == null) return;
			foreach (Entry entry in delegates.ToArray())
				if (entry.eventID == id && entry.callback != null) entry.callback.Invoke(eventData);
		}

		public void OnPointerDown(PointerEventData eventData) { Execute(EventTriggerType.PointerDown, eventData); }
		public void OnPointerUp(PointerEventData eventData) { Execute(EventTriggerType.PointerUp, eventData); }
	}
}

namespace UnityEngine.SocialPlatforms
{
	/// <summary>The period a leaderboard query covers.</summary>
	public enum TimeScope { Today, Week, AllTime }
}
