// Stand-in for the Facebook SDK for Unity (FB, FBResult, Facebook delegates, Facebook.MiniJSON): a plain sign-in service
// that signs in as the profile in the JSON file named by env FB_PROFILE (default: fb_profile.json beside the build).
// Like the SDK, it answers on a later frame, through a hidden DontDestroyOnLoad object that also holds the session.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Nodes;
using Facebook;
using UnityEngine;

namespace Facebook
{
	public enum HttpMethod { GET, POST, DELETE }

	public delegate void InitDelegate();

	public delegate void HideUnityDelegate(bool isUnityShown);

	public delegate void FacebookDelegate(FBResult result);
}

namespace Facebook.MiniJSON
{
	/// <summary>MiniJSON's reader, handed on to System.Text.Json.</summary>
	public static class Json
	{
		/// <summary>Returns Dictionary&lt;string, object&gt;, List&lt;object&gt;, string, long, double, bool or null.</summary>
		public static object Deserialize(string json)
		{
			using (JsonDocument doc = JsonDocument.Parse(json))
				return Value(doc.RootElement);
		}

		static object Value(JsonElement e)
		{
			switch (e.ValueKind)
			{
				case JsonValueKind.Object:
					Dictionary<string, object> d = new Dictionary<string, object>();
					foreach (JsonProperty p in e.EnumerateObject())
						d[p.Name] = Value(p.Value);
					return d;
				case JsonValueKind.Array:
					return e.EnumerateArray().Select(Value).ToList();
				case JsonValueKind.String:
					return e.GetString();
				case JsonValueKind.Number:
					return e.TryGetInt64(out long l) ? l : (object)e.GetDouble();
				case JsonValueKind.True:
					return true;
				case JsonValueKind.False:
					return false;
				default:
					return null;
			}
		}
	}
}

/// <summary>An SDK answer: the JSON text, or the error message.</summary>
public class FBResult
{
	public FBResult(string text, string error)
	{
		Text = text;
		Error = error;
	}

	public string Text { get; private set; }
	public string Error { get; private set; }
}

public static class FB
{
	/// <summary>The SDK's hidden object: holds the signed-in profile and runs the answers due on the next frame.</summary>
	class Plugin : MonoBehaviour
	{
		public JsonObject Profile;
		public int Posts;
		public readonly List<Action> Pending = new List<Action>();

		void Update()
		{
			Action[] due = Pending.ToArray();
			Pending.Clear();
			foreach (Action a in due)
				a();
		}
	}

	static Plugin plugin;

	static Plugin Session
	{
		get
		{
			if (plugin == null)
			{
				GameObject go = new GameObject("FacebookSDK");
				UnityEngine.Object.DontDestroyOnLoad(go);
				plugin = go.AddComponent<Plugin>();
			}
			return plugin;
		}
	}

	public static bool IsLoggedIn
	{
		get { return plugin != null && plugin.Profile != null; }
	}

	/// <summary>Calls back when the answer is due; answer() is evaluated then.</summary>
	static void Later(FacebookDelegate callback, Func<FBResult> answer)
	{
		Session.Pending.Add(() =>
		{
			FBResult r = answer();
			if (callback != null)
				callback(r);
		});
	}

	static string UserId
	{
		get { return IsLoggedIn ? (string)plugin.Profile["id"] : ""; }
	}

	static JsonArray FriendIds()
	{
		JsonArray ids = new JsonArray();
		if (IsLoggedIn && plugin.Profile["friends"]?["data"] is JsonArray friends)
			foreach (JsonNode f in friends)
				ids.Add((string)f["id"]);
		return ids;
	}

	/// <summary>Readies the SDK; no dialog ever hides the game here, so onHideUnity is not called.</summary>
	public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null)
	{
		Session.Pending.Add(() => onInitComplete());
	}

	/// <summary>Signs in as the profile file's user, granting the scope asked.</summary>
	public static void Login(string scope = "", FacebookDelegate callback = null)
	{
		string path = Environment.GetEnvironmentVariable("FB_PROFILE");
		if (string.IsNullOrEmpty(path))
			path = Path.Combine(AppContext.BaseDirectory, "fb_profile.json");
		Later(callback, () =>
		{
			if (!File.Exists(path))
				return new FBResult(null, "no profile file " + path);
			Session.Profile = JsonNode.Parse(File.ReadAllText(path)).AsObject();
			JsonObject login = new JsonObject { ["is_logged_in"] = true, ["user_id"] = UserId, ["granted_scopes"] = scope };
			return new FBResult(login.ToJsonString(), null);
		});
	}

	public static void Logout()
	{
		Session.Profile = null;
	}

	/// <summary>
	/// Graph query on the signed-in user: with "fields=a,b{..},c.limit(..)" the fields asked that the profile has
	/// (id always), else the whole profile. An error when nobody is signed in.
	/// </summary>
	public static void API(string query, HttpMethod method, FacebookDelegate callback = null)
	{
		Later(callback, () =>
		{
			if (!IsLoggedIn)
				return new FBResult(null, "not logged in");
			JsonObject profile = plugin.Profile;
			int at = query.IndexOf("fields=");
			if (at < 0)
				return new FBResult(profile.ToJsonString(), null);
			string fields = Uri.UnescapeDataString(query.Substring(at + 7).Split('&')[0]);
			JsonObject answer = new JsonObject { ["id"] = profile["id"]?.DeepClone() };
			int depth = 0, start = 0;
			for (int i = 0; i <= fields.Length; i++)
			{
				if (i == fields.Length || (fields[i] == ',' && depth == 0))
				{
					string name = fields.Substring(start, i - start).Split('.', '{', '(')[0].Trim();
					if (profile.ContainsKey(name))
						answer[name] = profile[name]?.DeepClone();
					start = i + 1;
				}
				else if (fields[i] == '{' || fields[i] == '(')
					depth++;
				else if (fields[i] == '}' || fields[i] == ')')
					depth--;
			}
			return new FBResult(answer.ToJsonString(), null);
		});
	}

	/// <summary>Prints the post it would make and answers with the new post's id.</summary>
	public static void Feed(string link = "", string linkName = "", string linkCaption = "", string linkDescription = "",
		string pictureURL = "", FacebookDelegate callback = null)
	{
		Debug.Log("[fb] feed: " + linkName + " | " + linkCaption + " | " + linkDescription + " | link " + link + " | picture " + pictureURL);
		string id = UserId + "_" + ++Session.Posts;
		Later(callback, () => new FBResult(new JsonObject { ["post_id"] = id }.ToJsonString(), null));
	}

	/// <summary>Prints the invitation it would send to all the user's friends and answers with the request and its recipients.</summary>
	public static void AppRequest(string message, FacebookDelegate callback = null)
	{
		JsonArray to = FriendIds();
		Debug.Log("[fb] app request to " + to.ToJsonString() + ": " + message);
		string id = UserId + "_" + ++Session.Posts;
		Later(callback, () => new FBResult(new JsonObject { ["request"] = id, ["to"] = to }.ToJsonString(), null));
	}
}
