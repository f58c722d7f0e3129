// Engine stand-in (UnityEngine): the serializer's part: default values of serialized fields and Instantiate's deep copy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	internal static class Serializer
	{
		/// <summary>
		/// Nesting stops at 7 levels in this stub; Unity's serializer stops at 10.
		/// </summary>
		const int MaxDepth = 7;
		static readonly Dictionary<Type, FieldInfo[]> fieldCache = new Dictionary<Type, FieldInfo[]>();

		// Public or [SerializeField] instance fields of a type the engine serializes, base classes included.
		internal static FieldInfo[] Fields(Type type)
		{
			if (fieldCache.TryGetValue(type, out var fs)) return fs;
			var list = new List<FieldInfo>();
			for (var t = type; t != null && t != typeof(object); t = t.BaseType)
				foreach (var f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && Serializable(f.FieldType, true))
						list.Add(f);
			return fieldCache[type] = list.ToArray();
		}

		static bool IsList(Type t) => t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>);
		static bool IsUserClass(Type t) => !t.IsValueType && !t.IsAbstract && !t.IsInterface && !t.ContainsGenericParameters
			&& !typeof(Delegate).IsAssignableFrom(t) && !typeof(Object).IsAssignableFrom(t) && t != typeof(string)
			&& !(t.Namespace ?? "").StartsWith("System") && t.IsDefined(typeof(SerializableAttribute), false);

		static bool Serializable(Type t, bool allowCollection)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return allowCollection && t.GetArrayRank() == 1 && Serializable(t.GetElementType(), false);
			if (IsList(t)) return allowCollection && Serializable(t.GetGenericArguments()[0], false);
			if (t.IsValueType) return (t.Namespace ?? "").StartsWith("UnityEngine") || (!t.IsGenericType && t.IsDefined(typeof(SerializableAttribute), false) && !(t.Namespace ?? "").StartsWith("System"));
			return IsUserClass(t);
		}

		static object New(Type t) => t.GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null
			? Activator.CreateInstance(t, true) : RuntimeHelpers.GetUninitializedObject(t);

		// As the serializer leaves them: null strings, lists, arrays and [Serializable] class values become "", empty or new.
		internal static void FillDefaults(object obj) => Fill(obj, 0);
		static void Fill(object obj, int depth)
		{
			foreach (var f in Fields(obj.GetType()))
			{
				Type t = f.FieldType;
				object v = f.GetValue(obj);
				if (v == null)
				{
					if (t == typeof(string)) f.SetValue(obj, "");
					else if (t.IsArray) f.SetValue(obj, Array.CreateInstance(t.GetElementType(), 0));
					else if (IsList(t)) f.SetValue(obj, Activator.CreateInstance(t));
					else if (IsUserClass(t) && depth < MaxDepth) { var n = New(t); Fill(n, depth + 1); f.SetValue(obj, n); }
				}
				else if (IsUserClass(t) && depth < MaxDepth) Fill(v, depth + 1);
			}
		}

		// Deep copy of the serialized fields of src into dst; Objects found in map are replaced by their copies.
		internal static void CopyFields(object src, object dst, Dictionary<Object, Object> map) => CopyFields(src, dst, map, 0);
		static void CopyFields(object src, object dst, Dictionary<Object, Object> map, int depth)
		{
			foreach (var f in Fields(src.GetType())) f.SetValue(dst, Copy(f.GetValue(src), f.FieldType, map, depth));
		}

		static object Copy(object v, Type declared, Dictionary<Object, Object> map, int depth)
		{
			if (v is Object o) return map.TryGetValue(o, out var m) ? m : o;
			if (v == null)
			{
				if (declared == typeof(string)) return "";
				if (IsUserClass(declared) && depth < MaxDepth) { var n = New(declared); Fill(n, depth + 1); return n; }
				return null;
			}
			Type t = v.GetType();
			if (t.IsPrimitive || t.IsEnum || t == typeof(string)) return v;
			if (v is Array a)
			{
				var e = t.GetElementType();
				var r = Array.CreateInstance(e, a.Length);
				for (int i = 0; i < a.Length; i++) r.SetValue(Copy(a.GetValue(i), e, map, depth + 1), i);
				return r;
			}
			if (IsList(t))
			{
				var e = t.GetGenericArguments()[0];
				var r = (IList)Activator.CreateInstance(t);
				foreach (var item in (IList)v) r.Add(Copy(item, e, map, depth + 1));
				return r;
			}
			if (t.IsValueType && (t.Namespace ?? "").StartsWith("UnityEngine")) return v;
			if (depth >= MaxDepth) return null;
			// Copies the value as its runtime type, so a subclass instance keeps its type; Unity's
			// serializer stores a plain [Serializable] field by its declared type and would drop
			// the subclass part.
			object copy = t.IsValueType ? RuntimeHelpers.GetUninitializedObject(t) : New(t);
			CopyFields(v, copy, map, depth + 1);
			return copy;
		}
	}

	internal static class Cloner
	{
		// A copy of original placed at pos/rot as a scene root (a child's copy keeps its world scale).
		internal static Object Instantiate(Object original, Vector3 pos, Quaternion rot)
		{
			if (original == null) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject srcGo = original as GameObject ?? (original as Component)?.gameObject;
			if (srcGo == null)
			{
				var copy = (Object)Activator.CreateInstance(original.GetType(), true);
				Serializer.CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			var map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			var pairs = new List<(Component src, Component dst)>();
			Engine.deferral++;
			GameObject root;
			try
			{
				root = CloneTree(srcGo, map, pairs);
				foreach (var (s, d) in pairs) { Serializer.CopyFields(s, d, map); Serializer.FillDefaults(d); }
				root.name = srcGo.name + "(Clone)";
				var rt = root.m_Transform;
				if (srcGo.m_Transform.m_Parent != null) rt.localScale = srcGo.m_Transform.lossyScale;
				rt.position = pos; rt.rotation = rot;
			}
			finally { Engine.deferral--; }
			Engine.ActivateTree(root.m_Transform);
			return original is GameObject ? root : map[original];
		}

		static GameObject CloneTree(GameObject src, Dictionary<Object, Object> map, List<(Component, Component)> pairs)
		{
			var st = src.m_Transform;
			var go = st is RectTransform ? new GameObject(src.name, typeof(RectTransform)) : new GameObject(src.name);
			go.m_Active = src.m_Active;
			go.tag = src.tag;
			go.layer = src.layer;
			go.m_Transform.CopyPose(st);
			if (st is RectTransform srt) ((RectTransform)go.m_Transform).CopyRect(srt);
			map[src] = go;
			map[st] = go.m_Transform;
			foreach (var c in src.components)
			{
				if (c is Transform || c.isDestroyed) continue;
				var nc = (Component)Activator.CreateInstance(c.GetType(), true);
				nc.m_GameObject = go;
				go.components.Add(nc);
				Engine.RegisterComponent(nc);
				map[c] = nc;
				pairs.Add((c, nc));
			}
			foreach (var ch in st.children)
			{
				var cg = CloneTree(ch.m_GameObject, map, pairs);
				cg.m_Transform.m_Parent = go.m_Transform;
				go.m_Transform.children.Add(cg.m_Transform);
				cg.m_Transform.Touch();
			}
			return go;
		}
	}
}
