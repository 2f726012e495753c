// Stand-in for UnityEngine's audio and art: AudioClip, AudioSource (plays silently, timed by the clip's length), Renderer,
// SpriteRenderer, Sprite, Texture / Texture2D and TextMesh. Pictures and sounds are placeholders: only sizes and lengths are kept.
using System;

namespace UnityEngine
{
	public class AudioClip : Object
	{
		public int samples { get; private set; }
		public int channels { get; private set; }
		public int frequency { get; private set; }

		/// <summary>Seconds: samples / frequency.</summary>
		public float length { get { return frequency > 0 ? (float)samples / frequency : 0f; } }

		public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
		{
			return new AudioClip { name = name, samples = lengthSamples, channels = channels, frequency = frequency };
		}
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		public bool loop;
		public bool playOnAwake = true;
		/// <summary>Unscaled time of the last Play, or -1 when stopped.</summary>
		[NonSerialized] double playedAt = -1;

		/// <summary>From Play until Stop, or (not looping) until the clip's length has passed in real time.</summary>
		public bool isPlaying
		{
			get { return playedAt >= 0 && clip != null && (loop || Engine.realTime - playedAt < clip.length); }
		}

		public void Play()
		{
			if (live) playedAt = Engine.realTime;
			else Debug.LogWarning("Can not play a disabled audio source");
		}

		public void Stop() { playedAt = -1; }

		/// <summary>Starts with playOnAwake when it becomes active; stops when it is disabled or its object deactivated.</summary>
		internal override void SetLive(bool on)
		{
			base.SetLive(on);
			if (on && playOnAwake) Play();
			if (!on) Stop();
		}
	}

	public abstract class Renderer : Component
	{
		public bool enabled { get; set; } = true;

		/// <summary>The world-space box around what it draws.</summary>
		public abstract Bounds bounds { get; }
	}

	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;

		/// <summary>The sprite's box through this transform (an empty box at the position without a sprite).</summary>
		public override Bounds bounds
		{
			get
			{
				Bounds b = sprite != null ? sprite.bounds : new Bounds(Vector3.zero, Vector3.zero);
				float minX = float.MaxValue, minY = float.MaxValue, maxX = float.MinValue, maxY = float.MinValue;
				for (int i = 0; i < 4; i++)
				{
					Vector3 corner = transform.TransformPoint(b.center + new Vector3((i & 1) == 0 ? -b.extents.x : b.extents.x,
						(i & 2) == 0 ? -b.extents.y : b.extents.y, 0f));
					minX = Math.Min(minX, corner.x); maxX = Math.Max(maxX, corner.x);
					minY = Math.Min(minY, corner.y); maxY = Math.Max(maxY, corner.y);
				}
				return new Bounds(new Vector3((minX + maxX) / 2f, (minY + maxY) / 2f, transform.position.z), new Vector3(maxX - minX, maxY - minY, 0f));
			}
		}
	}

	public class Sprite : Object
	{
		Rect rect;
		Vector2 pivot;
		float pixelsPerUnit;

		public Texture2D texture { get; private set; }

		/// <summary>A sprite showing rect of texture; pivot is relative to the rect (0.5, 0.5 is its centre).</summary>
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot, float pixelsPerUnit = 100f)
		{
			return new Sprite { texture = texture, rect = rect, pivot = pivot, pixelsPerUnit = pixelsPerUnit };
		}

		/// <summary>Its box in local units around the pivot.</summary>
		public Bounds bounds
		{
			get
			{
				Vector3 size = new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0f);
				return new Bounds(new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0f), size);
			}
		}
	}

	public class Texture : Object
	{
		public int width { get; protected set; }
		public int height { get; protected set; }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
		}
	}

	public class TextMesh : Component
	{
		public string text;
	}
}
