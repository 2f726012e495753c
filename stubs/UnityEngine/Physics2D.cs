// Stand-in for UnityEngine's 2D physics queries: Physics2D.OverlapCircleAll / OverlapPointAll over active, enabled
// CircleCollider2D and BoxCollider2D; also the Collider and Rigidbody types the scripts name.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Physics2D
	{
		/// <summary>Every layer but Ignore Raycast (2).</summary>
		public const int DefaultRaycastLayers = ~(1 << 2);

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius, int layerMask = DefaultRaycastLayers)
		{
			return Overlapping(point, radius, layerMask).ToArray();
		}

		public static Collider2D[] OverlapPointAll(Vector2 point, int layerMask = DefaultRaycastLayers)
		{
			return Overlapping(point, 0f, layerMask).ToArray();
		}

		/// <summary>The active, enabled colliders on the mask's layers that a circle (of radius 0: a point) touches.</summary>
		internal static List<Collider2D> Overlapping(Vector2 point, float radius, int layerMask)
		{
			return Engine.behaviours.OfType<Collider2D>()
				.Where(c => c.live && (layerMask & (1 << c.gameObject.layer)) != 0 && c.Overlaps(point, radius)).ToList();
		}
	}

	public abstract class Collider2D : Behaviour
	{
		/// <summary>The centre relative to the transform, in its local units.</summary>
		public Vector2 offset;

		/// <summary>Whether the shape, placed, turned and scaled by the transform, touches the circle.</summary>
		internal abstract bool Overlaps(Vector2 point, float radius);
	}

	public class CircleCollider2D : Collider2D
	{
		public float radius = 0.5f;

		internal override bool Overlaps(Vector2 point, float r)
		{
			Vector3 s = transform.lossyScale;
			float reach = radius * Math.Max(Math.Abs(s.x), Math.Abs(s.y)) + r;
			Vector2 d = point - (Vector2)transform.TransformPoint(offset);
			return d.x * d.x + d.y * d.y <= reach * reach;
		}
	}

	public class BoxCollider2D : Collider2D
	{
		public Vector2 size = new Vector2(1f, 1f);

		internal override bool Overlaps(Vector2 point, float r)
		{
			Vector3 centre = transform.TransformPoint(offset), s = transform.lossyScale;
			Vector3 local = Quaternion.Inverse(transform.rotation) * new Vector3(point.x - centre.x, point.y - centre.y, 0f);
			float dx = Math.Max(Math.Abs(local.x) - Math.Abs(size.x * s.x) / 2f, 0f);
			float dy = Math.Max(Math.Abs(local.y) - Math.Abs(size.y * s.y) / 2f, 0f);
			return dx * dx + dy * dy <= r * r;
		}
	}

	/// <summary>A 3D collider (the scripts only test for one).</summary>
	public class Collider : Component
	{
	}

	/// <summary>A 3D rigid body (the scripts only test for one).</summary>
	public class Rigidbody : Component
	{
	}
}
