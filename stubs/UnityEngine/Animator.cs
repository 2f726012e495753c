// Stand-in for UnityEngine's Animator (its state machine reduced to named states with a length and an end event, and
// transitions led by bools; set up by the scene builders) and the legacy Animation component.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Animator : Behaviour
	{
		[Serializable]
		class State
		{
			public float length;
			public string endEvent;
		}

		readonly Dictionary<string, State> states = new Dictionary<string, State>();
		readonly List<(string boolName, bool value, string state)> transitions = new List<(string, bool, string)>();
		string defaultState;
		[NonSerialized] Dictionary<string, bool> bools = new Dictionary<string, bool>();
		[NonSerialized] string current;
		[NonSerialized] float elapsed;
		[NonSerialized] bool ended;
		[NonSerialized] int playFrame;

		public float speed = 1f;

		/// <summary>The state playing, or null before any (and, without a default state, after the object is activated again).</summary>
		public string CurrentState { get { return current; } }

		/// <summary>
		/// A state; when it has played for length seconds (scaled time * speed), endEvent is sent to this object. The default
		/// state (Unity's entry state) plays whenever the animator becomes active.
		/// </summary>
		public void AddState(string state, float length = 0f, string endEvent = null, bool isDefault = false)
		{
			states[state] = new State { length = length, endEvent = endEvent };
			if (isDefault) defaultState = state;
		}

		/// <summary>SetBool(boolName, value) that changes the bool plays state.</summary>
		public void AddTransition(string boolName, bool value, string state) { transitions.Add((boolName, value, state)); }

		/// <summary>Plays the state from its start, unless it is the one playing; only while the object is active.</summary>
		public void Play(string stateName)
		{
			if (!live)
				Debug.LogWarning("Animator is not playing an AnimatorController");
			else if (!states.ContainsKey(stateName))
				Debug.LogWarning("Animator.GotoState: State could not be found");
			else if (stateName != current)
			{
				current = stateName;
				elapsed = 0f;
				ended = false;
				playFrame = Engine.frame;
			}
		}

		public void SetBool(string name, bool value)
		{
			bool changed = GetBool(name) != value;
			bools[name] = value;
			if (changed && live)
				foreach ((string boolName, bool v, string state) in transitions.ToArray())
					if (boolName == name && v == value) Play(state);
		}

		public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }

		/// <summary>Like Unity's, an animator that becomes active again starts over: the default state (if any), parameters back to false.</summary>
		internal override void SetLive(bool on)
		{
			base.SetLive(on);
			if (!on) return;
			bools.Clear();
			current = null;
			if (defaultState != null) Play(defaultState);
		}

		/// <summary>Advances the current state (from the frame after Play) and sends its end event once it has run its length.</summary>
		internal void Tick()
		{
			if (!live || current == null || ended || Engine.frame == playFrame) return;
			elapsed += Time.deltaTime * speed;
			State s = states[current];
			if (elapsed < s.length) return;
			ended = true;
			if (s.endEvent != null) gameObject.SendMessage(s.endEvent, null, SendMessageOptions.DontRequireReceiver);
		}
	}

	/// <summary>The legacy animation component: its default clip and that clip's playback state.</summary>
	public class Animation : Behaviour
	{
		public AnimationClip clip;
		[NonSerialized] AnimationState state;

		/// <summary>The state of the clip with that name (the default clip here), or null.</summary>
		public AnimationState this[string name]
		{
			get { return clip != null && clip.name == name ? state ?? (state = new AnimationState()) : null; }
		}
	}

	public class AnimationClip : Object
	{
	}

	public sealed class AnimationState
	{
		public float speed = 1f;
	}
}
