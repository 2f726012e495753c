// Stand-in for UnityEngine's Transform and RectTransform: local position/rotation/scale composed through the parents into world
// values, the child list (Find, GetChild, enumeration, siblings) and reparenting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;
		[NonSerialized] internal Transform m_Parent;
		[NonSerialized] internal List<Transform> children = new List<Transform>();

		public Vector3 localPosition { get { return m_LocalPosition; } set { m_LocalPosition = value; } }
		public Quaternion localRotation { get { return m_LocalRotation; } set { m_LocalRotation = value; } }
		public Vector3 localScale { get { return m_LocalScale; } set { m_LocalScale = value; } }

		public Vector3 position
		{
			get { return m_Parent == null ? m_LocalPosition : m_Parent.TransformPoint(m_LocalPosition); }
			set { m_LocalPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return m_Parent == null ? m_LocalRotation : m_Parent.rotation * m_LocalRotation; }
			set { m_LocalRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value; }
		}

		/// <summary>The world scale, as the product of the local scales (ignoring skew, as Unity's lossyScale does).</summary>
		public Vector3 lossyScale { get { return m_Parent == null ? m_LocalScale : Vector3.Scale(m_Parent.lossyScale, m_LocalScale); } }

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return m_LocalRotation.eulerAngles; } set { m_LocalRotation = Quaternion.Euler(value); } }

		/// <summary>A point of this transform's local space in world space.</summary>
		public Vector3 TransformPoint(Vector3 p)
		{
			Vector3 q = m_LocalPosition + m_LocalRotation * Vector3.Scale(m_LocalScale, p);
			return m_Parent == null ? q : m_Parent.TransformPoint(q);
		}

		/// <summary>A world point in this transform's local space (a zero scale maps that axis to 0).</summary>
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 q = Quaternion.Inverse(m_LocalRotation) * ((m_Parent == null ? p : m_Parent.InverseTransformPoint(p)) - m_LocalPosition);
			return new Vector3(Div(q.x, m_LocalScale.x), Div(q.y, m_LocalScale.y), Div(q.z, m_LocalScale.z));
		}

		static float Div(float a, float b) { return b == 0f ? 0f : a / b; }

		/// <summary>Setting it keeps the world position, rotation and scale.</summary>
		public Transform parent { get { return m_Parent; } set { SetParent(value, true); } }

		public void SetParent(Transform parent) { SetParent(parent, true); }

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			Vector3 pos = position, scale = lossyScale;
			Quaternion rot = rotation;
			Link(parent);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				Vector3 s = parent == null ? Vector3.one : parent.lossyScale;
				localScale = new Vector3(Div(scale.x, s.x), Div(scale.y, s.y), Div(scale.z, s.z));
			}
			Engine.Sync(gameObject);
		}

		/// <summary>Leaves the old parent and joins the end of the new one's children; activation is left to the caller.</summary>
		internal void Link(Transform parent)
		{
			if (m_Parent != null) m_Parent.children.Remove(this);
			m_Parent = parent;
			if (parent != null) parent.children.Add(this);
		}

		/// <summary>Moves it to the end of its parent's children (drawn last).</summary>
		public void SetAsLastSibling() { Link(m_Parent); }

		public Transform root { get { return m_Parent == null ? this : m_Parent.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		/// <summary>The descendant at path ("a/b/c": a child named a, its child b, ...), inactive ones included, or null.</summary>
		public Transform Find(string name)
		{
			Transform t = this;
			foreach (string part in name.Split('/'))
				if ((t = t.children.FirstOrDefault(c => c.name == part)) == null) return null;
			return t;
		}

		public Transform FindChild(string name) { return Find(name); }

		/// <summary>The children at the time of the call.</summary>
		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }

		/// <summary>Rotates by these Euler angles about its own axes.</summary>
		public void Rotate(Vector3 eulerAngles) { m_LocalRotation = m_LocalRotation * Quaternion.Euler(eulerAngles); }

		public void Rotate(float xAngle, float yAngle, float zAngle) { Rotate(new Vector3(xAngle, yAngle, zAngle)); }

		/// <summary>A RectTransform taking this transform's place: same values, parent and children.</summary>
		internal RectTransform Upgrade()
		{
			RectTransform rt = new RectTransform
			{
				m_GameObject = m_GameObject, m_LocalPosition = m_LocalPosition, m_LocalRotation = m_LocalRotation,
				m_LocalScale = m_LocalScale, m_Parent = m_Parent, children = children
			};
			foreach (Transform c in children) c.m_Parent = rt;
			if (m_Parent != null) m_Parent.children[m_Parent.children.IndexOf(this)] = rt;
			return rt;
		}
	}

	/// <summary>The transform of a UI element; the scripts use it as a Transform (position, rotation, parent).</summary>
	public class RectTransform : Transform
	{
	}
}
