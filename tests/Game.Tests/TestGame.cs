using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using GamePlayer;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts the player on a scene from a clean state (engine, singletons, a fresh PlayerPrefs file) and records the log.</summary>
	public static class TestGame
	{
		public static readonly List<string> Log = new List<string>();

		public static void Start(string scene, string prefsFile = null)
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json"));
			Engine.Reset();
			foreach (FieldInfo f in typeof(DataStorage).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
				.Where(f => !f.IsLiteral && !f.IsInitOnly && (f.FieldType == f.DeclaringType || typeof(Delegate).IsAssignableFrom(f.FieldType))))
				f.SetValue(null, null);
			Log.Clear();
			Engine.Log = Log.Add;
			Player.Start(scene);
		}

		public static void Run(params string[] commands)
		{
			foreach (string c in commands)
				Player.Execute(c);
		}

		public static string Look()
		{
			return Player.Look();
		}

		public static T Find<T>(string name) where T : Component
		{
			return Player.Find<T>(name);
		}
	}
}
