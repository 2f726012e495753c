// Stand-in for UnityEngine's MonoBehaviour: messages found by name, coroutines (Coroutine, YieldInstruction, WaitForSeconds),
// the Invoke family and print.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class YieldInstruction
	{
	}

	/// <summary>Resumes a coroutine once this many seconds of scaled time have passed.</summary>
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	/// <summary>A running coroutine: its routine, its owner and what it waits for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		/// <summary>The method name when started by name (for StopCoroutine / CancelInvoke).</summary>
		internal string method;
		/// <summary>An Invoke: it survives deactivation and StopAllCoroutines, as in Unity.</summary>
		internal bool invoke;
		internal bool done;
		internal object wait;
		internal int waitFrame;
		internal double until;
		/// <summary>The coroutine waiting for this one to end.</summary>
		internal Coroutine waiter;
	}

	public class MonoBehaviour : Behaviour
	{
		const BindingFlags Methods = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
		static readonly Dictionary<(Type, string), MethodInfo[]> handlers = new Dictionary<(Type, string), MethodInfo[]>();

		[NonSerialized] internal bool awoken, started;

		internal override void SetLive(bool on)
		{
			base.SetLive(on);
			Send(on ? "OnEnable" : "OnDisable");
		}

		/// <summary>The methods of that name (with at most one parameter) on the most derived class that declares one, cached per type.</summary>
		static MethodInfo[] Handlers(Type type, string name)
		{
			if (!handlers.TryGetValue((type, name), out MethodInfo[] found))
			{
				found = new MethodInfo[0];
				for (Type t = type; t != typeof(MonoBehaviour) && found.Length == 0; t = t.BaseType)
					found = t.GetMethods(Methods).Where(m => m.Name == name && m.GetParameters().Length <= 1 && !m.ContainsGenericParameters).ToArray();
				handlers[(type, name)] = found;
			}
			return found;
		}

		internal bool Send(string method, object arg = null) { return Send(method, arg, out object unused); }

		/// <summary>
		/// Calls the script's method of that name, public or not, with arg when it takes one; false when there is none. An exception
		/// in it is logged, as the engine does, and does not reach the caller.
		/// </summary>
		internal bool Send(string method, object arg, out object result)
		{
			result = null;
			MethodInfo[] found = Handlers(GetType(), method);
			if (found.Length == 0) return false;
			MethodInfo m = Array.Find(found, x => x.GetParameters().Length == (arg == null ? 0 : 1)) ?? found[0];
			ParameterInfo[] ps = m.GetParameters();
			object[] args = ps.Length == 0 ? null
				: new[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				result = m.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			catch (Exception e)
			{
				Debug.LogException(e);
			}
			return true;
		}

		/// <summary>Runs routine up to its first yield now, then on from frame to frame as its yields ask.</summary>
		public Coroutine StartCoroutine(IEnumerator routine) { return Engine.StartCoroutine(this, routine, null, false); }

		public Coroutine StartCoroutine(string methodName)
		{
			Send(methodName, null, out object routine);
			return Engine.StartCoroutine(this, routine as IEnumerator, methodName, false);
		}

		/// <summary>Stops the coroutines of this script that were started with that method name.</summary>
		public void StopCoroutine(string methodName) { Engine.StopCoroutines(this, c => !c.invoke && c.method == methodName); }

		public void StopAllCoroutines() { Engine.StopCoroutines(this, c => !c.invoke); }

		/// <summary>Calls the method after time seconds (scaled).</summary>
		public void Invoke(string methodName, float time) { Engine.StartCoroutine(this, Invoking(methodName, time, -1f), methodName, true); }

		/// <summary>Calls the method after time seconds, then every repeatRate seconds.</summary>
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.StartCoroutine(this, Invoking(methodName, time, repeatRate), methodName, true);
		}

		public void CancelInvoke() { Engine.StopCoroutines(this, c => c.invoke); }

		public void CancelInvoke(string methodName) { Engine.StopCoroutines(this, c => c.invoke && c.method == methodName); }

		/// <summary>Whether an Invoke of the method is still to run.</summary>
		public bool IsInvoking(string methodName) { return Engine.coroutines.Exists(c => c.owner == (object)this && c.invoke && !c.done && c.method == methodName); }

		IEnumerator Invoking(string methodName, float delay, float rate)
		{
			yield return new WaitForSeconds(delay);
			while (true)
			{
				if (!Send(methodName))
					Debug.LogError("Trying to Invoke method: " + GetType().Name + "." + methodName + " couldn't be called.");
				if (rate < 0f) yield break;
				yield return new WaitForSeconds(rate);
			}
		}

		public static void print(object message) { Debug.Log(message); }
	}
}
