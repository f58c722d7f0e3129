// Engine stand-in (UnityEngine): GameObject, Component, Behaviour.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal Transform m_Transform;
		internal bool m_Active = true;
		internal bool isAsset;        // prefab hierarchy: no lifecycle, not listed
		internal bool dontDestroy;
		string m_Tag = "Untagged";
		internal int m_Layer;

		public GameObject(string name) : this(name, null) { }
		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			bool rect = false;
			if (components != null) foreach (var t in components) if (typeof(RectTransform).IsAssignableFrom(t)) rect = true;
			m_Transform = rect ? new RectTransform() : new Transform();
			m_Transform.m_GameObject = this;
			this.components.Add(m_Transform);
			Engine.Register(this);
			if (components != null) foreach (var t in components) if (!typeof(Transform).IsAssignableFrom(t)) AddComponent(t);
		}

		public Transform transform => m_Transform;
		public GameObject gameObject => this;
		public bool activeSelf => m_Active;
		public bool activeInHierarchy
		{
			get
			{
				for (var t = m_Transform; t != null; t = t.m_Parent) if (!t.m_GameObject.m_Active) return false;
				return true;
			}
		}
		/// <summary>
		/// Any string is accepted here and null becomes "Untagged", whereas Unity throws for a tag
		/// that is not defined in the project.
		/// </summary>
		public string tag { get => m_Tag; set => m_Tag = value ?? "Untagged"; }
		/// <summary>
		/// No range check here; Unity only allows layers 0 to 31.
		/// </summary>
		public int layer { get => m_Layer; set => m_Layer = value; }
		public bool CompareTag(string t) => m_Tag == t;

		public void SetActive(bool value)
		{
			if (m_Active == value || isDestroyed) return;
			bool was = activeInHierarchy;
			m_Active = value;
			Engine.ActiveChanged(this, was);
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
		public Component AddComponent(Type type) => Engine.AddComponent(this, type);

		public T GetComponent<T>() => (T)(object)GetComponent(typeof(T));
		public Component GetComponent(Type type)
		{
			foreach (var c in components) if (type.IsInstanceOfType(c)) return c;
			return null;
		}
		public T[] GetComponents<T>()
		{
			var list = new List<T>();
			foreach (var c in components) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		public T[] GetComponentsInChildren<T>() => GetComponentsInChildren<T>(false);
		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			var list = new List<T>();
			foreach (var c in Walk(m_Transform, includeInactive)) if (c is T t) list.Add(t);
			return list.ToArray();
		}
		static IEnumerable<Component> Walk(Transform t, bool includeInactive)
		{
			if (!includeInactive && !t.m_GameObject.activeInHierarchy) yield break;
			foreach (var c in t.m_GameObject.components.ToArray()) yield return c;
			foreach (var ch in t.children.ToArray()) foreach (var c in Walk(ch, includeInactive)) yield return c;
		}
	}

	public class Component : Object
	{
		internal GameObject m_GameObject;
		public GameObject gameObject => m_GameObject;
		public Transform transform => m_GameObject?.m_Transform;
		internal override string GetName() => m_GameObject != null ? m_GameObject.name : base.GetName();
		internal override void SetName(string v) { if (m_GameObject != null) m_GameObject.name = v; else base.SetName(v); }
		public bool CompareTag(string t) => m_GameObject.CompareTag(t);
		public T GetComponent<T>() => m_GameObject.GetComponent<T>();
		public T[] GetComponentsInChildren<T>() => m_GameObject.GetComponentsInChildren<T>();
	}

	public class Behaviour : Component
	{
		[SerializeField] internal bool m_Enabled = true;
		/// <summary>
		/// Read-only in this stub; in Unity, enabled can also be set.
		/// </summary>
		public bool enabled => m_Enabled;
		public bool isActiveAndEnabled => m_Enabled && m_GameObject != null && m_GameObject.activeInHierarchy;
	}
}
