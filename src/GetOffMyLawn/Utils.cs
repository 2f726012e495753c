using System;
using System.Reflection;
using System.Text;
using System.Text.Json;
using UnityEngine;

namespace GetOffMyLawn
{
	/// <summary>
	/// Shared helpers: save (de)serialization, hashing, curves and the touch zones of the level.
	/// </summary>
	public static class Utils
	{
		/// <summary>
		/// Share of Screen.height covered by the ingame HUD bars: the bottom bar (weapons,
		/// explosives, defences) and the top bar (health, coins, pause).
		/// </summary>
		const float BottomBar = 0.20f, TopBar = 0.15f;

		static readonly JsonSerializerOptions jsonOptions = new JsonSerializerOptions { IncludeFields = true };

		/// <summary>
		/// Public fields and properties of obj as a JSON string.
		/// </summary>
		public static string Serialize(object obj)
		{
			return JsonSerializer.Serialize(obj, obj.GetType(), jsonOptions);
		}

		public static T Deserialize<T>(string text)
		{
			return JsonSerializer.Deserialize<T>(text, jsonOptions);
		}

		/// <summary>
		/// MD5 of the UTF-8 bytes of text, as 32 lower-case hex digits.
		/// </summary>
		public static string MD5(string text)
		{
			return Convert.ToHexString(System.Security.Cryptography.MD5.HashData(Encoding.UTF8.GetBytes(text))).ToLowerInvariant();
		}

		/// <summary>
		/// Maps value linearly from from1..to1 onto from2..to2 (not clamped).
		/// </summary>
		public static float remap(float value, float from1, float to1, float from2, float to2)
		{
			return (value - from1) / (to1 - from1) * (to2 - from2) + from2;
		}

		public static Vector3 GetQuadraticBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, float t)
		{
			float u = 1f - t;
			return u * u * p0 + 2f * u * t * p1 + t * t * p2;
		}

		public static Vector3 GetCubicBezierPoint(Vector3 p0, Vector3 p1, Vector3 p2, Vector3 p3, float t)
		{
			float u = 1f - t;
			return u * u * u * p0 + 3f * u * u * t * p1 + 3f * u * t * t * p2 + t * t * t * p3;
		}

		/// <summary>
		/// True when the current press lies in the play area between the bottom and top HUD bars.
		/// </summary>
		public static bool InActiveZone()
		{
			float y = Input.mousePosition.y;
			return y > Screen.height * BottomBar && y < Screen.height * (1f - TopBar);
		}

		/// <summary>
		/// Clamps a world y into the lawn's rows, LevelBuilder's minY..maxY.
		/// </summary>
		public static float ClampHeight(float y)
		{
			return Mathf.Clamp(y, LevelBuilder.Instance.minY, LevelBuilder.Instance.maxY);
		}

		/// <summary>
		/// True when the bullet's destination lies inside the camera's view (Cam2D: 0..Width, 0..Height).
		/// </summary>
		public static bool IsBulletVisible(Vector3 from, Vector3 to)
		{
			return to.x >= 0f && to.x <= Cam2D.Instance.Width && to.y >= 0f && to.y <= Cam2D.Instance.Height;
		}

		/// <summary>
		/// Text for an enum member, given by its [StringValue] attribute (DataStorage.EnumScene).
		/// </summary>
		public class StringValueAttribute : Attribute
		{
			public readonly string Value;

			public StringValueAttribute(string value)
			{
				Value = value;
			}
		}

		public static class StringEnum
		{
			/// <summary>
			/// The StringValue of the member, e.g. EnumScene.Map gives "2_map".
			/// </summary>
			public static string GetStringValue(Enum value)
			{
				return value.GetType().GetField(value.ToString()).GetCustomAttribute<StringValueAttribute>().Value;
			}
		}
	}
}
