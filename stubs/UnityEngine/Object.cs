// Engine stand-in (UnityEngine): Object base (name, lifetime, Instantiate, DestroyImmediate, Find) and attributes.
using System;

namespace UnityEngine
{
	public class Object
	{
		static int nextId;
		internal bool isDestroyed;
		internal readonly int instanceId = ++nextId;
		string m_Name = "";

		public string name { get => GetName(); set => SetName(value); }
		internal virtual string GetName() => m_Name;
		internal virtual void SetName(string v) { m_Name = v ?? ""; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = a is null || a.isDestroyed, bn = b is null || b.isDestroyed;
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) => !(a == b);
		public static implicit operator bool(Object o) => !(o is null) && !o.isDestroyed;
		public override bool Equals(object o) => o is Object ob ? this == ob : (o == null && isDestroyed);
		public override int GetHashCode() => instanceId;
		public override string ToString() => name + " (" + GetType().FullName + ")";

		public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object => (T)Cloner.Instantiate(original, position, rotation);

		public static void DestroyImmediate(Object obj) { Engine.DestroyNow(obj); }
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go == null) return;
			go.transform.root.gameObject.dontDestroy = true;
		}
		public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));
		public static Object FindObjectOfType(Type type)
		{
			foreach (var o in Engine.LiveOfType(type)) return o;
			return null;
		}
	}

	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class HeaderAttribute : Attribute { public readonly string header; public HeaderAttribute(string header) { this.header = header; } }
	/// <summary>
	/// Takes no height here, unlike Unity's SpaceAttribute, which also has a constructor taking
	/// one.
	/// </summary>
	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public sealed class SpaceAttribute : Attribute { }
}
