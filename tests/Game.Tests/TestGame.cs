using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json.Nodes;
using GamePlayer;
using GetOffMyLawn;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
	/// <summary>Starts the player on a scene from a clean state (engine, singletons, a fresh PlayerPrefs file) and records the log.</summary>
	public static class TestGame
	{
		public static readonly List<string> Log = new List<string>();

		/// <summary>A PlayerPrefs file not written yet: a new profile.</summary>
		public static string NewProfile()
		{
			return Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid() + ".json");
		}

		/// <summary>A profile stocked as the tests play it: 999 of each ammo and item and the dog unlocked.</summary>
		static string Stocked()
		{
			SaveSlot slot = new SaveSlot();
			foreach (string key in new[] { "Uzzi_bullets", "M4A1_bullets", "Crossbow_bullets", "Flamethrower_bullets", "Grenade_num_of_items", "Molotov_num_of_items",
				"PoisonBarrel_num_of_items", "Mine_num_of_items", "TimedBomb_num_of_items", "Tar_num_of_items", "Spikes_num_of_items" })
				slot.intDictionary[key] = 999;
			slot.boolDictionary["Dog_is_unlocked"] = true;
			string path = NewProfile();
			File.WriteAllText(path, new JsonObject { ["strings"] = new JsonObject { ["Saves"] = Utils.Serialize(slot) } }.ToJsonString());
			return path;
		}

		/// <summary>Without a file, the scene starts on a stocked profile.</summary>
		public static void Start(string scene, string prefsFile = null)
		{
			Environment.SetEnvironmentVariable("PLAYERPREFS_FILE", prefsFile ?? Stocked());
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
