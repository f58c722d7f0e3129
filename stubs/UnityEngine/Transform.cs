// Engine stand-in (UnityEngine): Transform hierarchy with local/world pose, RectTransform.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component
	{
		internal Transform m_Parent;
		internal readonly List<Transform> children = new List<Transform>();
		internal Vector3 m_LocalPosition;
		internal Quaternion m_LocalRotation = Quaternion.identity;
		internal Vector3 m_LocalScale = Vector3.one;

		public Vector3 localPosition { get => m_LocalPosition; set { m_LocalPosition = value; Touch(); } }
		public Quaternion localRotation { get => m_LocalRotation; set { m_LocalRotation = value.Normalized(); Touch(); } }
		public Vector3 localScale { get => m_LocalScale; set { m_LocalScale = value; Touch(); } }

		public Vector3 position
		{
			get { World(); return wPos; }
			set => localPosition = m_Parent == null ? value : m_Parent.InverseTransformPoint(value);
		}
		public Quaternion rotation
		{
			get { World(); return wRot; }
			set => localRotation = m_Parent == null ? value : Quaternion.Inverse(m_Parent.rotation) * value;
		}
		/// <summary>
		/// Read-only here, unlike Unity, whose eulerAngles also has a setter.
		/// </summary>
		public Vector3 eulerAngles => rotation.eulerAngles;
		/// <summary>
		/// Internal here, while Unity exposes lossyScale publicly.
		/// </summary>
		internal Vector3 lossyScale { get { World(); return wScale; } }
		public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
		public Vector3 up => rotation * Vector3.up;
		public Vector3 right => rotation * Vector3.right;

		// World pose cache: every pose or parent change takes a new stamp; a cache is valid while the
		// highest stamp along the parent chain is the one it was made with.
		static int stamps;
		int version, cacheStamp = -1;
		Vector3 wPos, wScale, m0, m1, m2;   // world position, lossy scale, columns of the world 3x3 matrix
		Quaternion wRot;
		internal void Touch() { version = ++stamps; }
		internal int Stamp()
		{
			int m = version;
			for (var t = m_Parent; t != null; t = t.m_Parent) if (t.version > m) m = t.version;
			return m;
		}
		void World()
		{
			int s = Stamp();
			if (s == cacheStamp) return;
			Vector3 c0 = m_LocalRotation * new Vector3(m_LocalScale.x, 0, 0), c1 = m_LocalRotation * new Vector3(0, m_LocalScale.y, 0), c2 = m_LocalRotation * new Vector3(0, 0, m_LocalScale.z);
			if (m_Parent == null) { wPos = m_LocalPosition; wRot = m_LocalRotation; wScale = m_LocalScale; m0 = c0; m1 = c1; m2 = c2; }
			else
			{
				var p = m_Parent; p.World();
				wPos = p.Apply(m_LocalPosition) + p.wPos;
				wRot = (p.wRot * m_LocalRotation).Normalized();
				wScale = Vector3.Scale(p.wScale, m_LocalScale);
				m0 = p.Apply(c0); m1 = p.Apply(c1); m2 = p.Apply(c2);
			}
			cacheStamp = s;
		}
		Vector3 Apply(Vector3 v) => m0 * v.x + m1 * v.y + m2 * v.z;

		internal Vector3 TransformPoint(Vector3 p) { World(); return Apply(p) + wPos; }
		internal Vector3 InverseTransformPoint(Vector3 p)
		{
			if (m_Parent != null) p = m_Parent.InverseTransformPoint(p);
			p = Quaternion.Inverse(m_LocalRotation) * (p - m_LocalPosition);
			return new Vector3(Div(p.x, m_LocalScale.x), Div(p.y, m_LocalScale.y), Div(p.z, m_LocalScale.z));
		}
		static float Div(float a, float b) => b == 0f ? 0f : a / b;

		public void Rotate(Vector3 eulers) { localRotation = m_LocalRotation * Quaternion.Euler(eulers); }

		public Transform parent => m_Parent;
		public Transform root { get { var t = this; while (t.m_Parent != null) t = t.m_Parent; return t; } }
		public int childCount => children.Count;
		/// <summary>
		/// An index out of range throws the list's ArgumentOutOfRangeException here, where Unity
		/// throws its own exception for a child out of bounds.
		/// </summary>
		public Transform GetChild(int index) => children[index];
		public void SetParent(Transform p) => SetParent(p, true);
		public void SetParent(Transform p, bool worldPositionStays)
		{
			if (p == m_Parent || isDestroyed) return;
			for (var t = p; t != null; t = t.m_Parent) if (t == this) throw new InvalidOperationException("Cannot parent a transform to its own child");
			Vector3 wp = position, ws = lossyScale; Quaternion wr = rotation;
			bool wasActive = m_GameObject.activeInHierarchy;
			m_Parent?.children.Remove(this);
			m_Parent = p;
			p?.children.Add(this);
			Touch();
			if (worldPositionStays)
			{
				position = wp; rotation = wr;
				Vector3 ps = p == null ? Vector3.one : p.lossyScale;
				localScale = new Vector3(Div(ws.x, ps.x), Div(ws.y, ps.y), Div(ws.z, ps.z));
			}
			Engine.ParentChanged(m_GameObject, wasActive);
		}
		public Transform Find(string path)
		{
			Transform t = this;
			foreach (var part in path.Split('/'))
			{
				Transform found = null;
				foreach (var c in t.children) if (c.name == part) { found = c; break; }
				if (found == null) return null;
				t = found;
			}
			return t;
		}
		public Transform FindChild(string path) => Find(path);
		internal void CopyPose(Transform from)
		{
			m_LocalPosition = from.m_LocalPosition; m_LocalRotation = from.m_LocalRotation; m_LocalScale = from.m_LocalScale;
			Touch();
		}
	}

	public class RectTransform : Transform
	{
		internal Vector2 m_SizeDelta = new Vector2(100, 100);
		// Anchors at the parent's centre: the anchored position is the local x/y.
		public Vector2 anchoredPosition
		{
			get => new Vector2(m_LocalPosition.x, m_LocalPosition.y);
			set => localPosition = new Vector3(value.x, value.y, m_LocalPosition.z);
		}
		public Vector2 sizeDelta { get => m_SizeDelta; set => m_SizeDelta = value; }
		internal void CopyRect(RectTransform from)
		{
			m_SizeDelta = from.m_SizeDelta;
		}
	}
}
