// Engine stand-in (UnityEngine): object registry, lifecycle messages, frame loop, coroutines and invokes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	internal static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Rigidbody> bodies = new List<Rigidbody>();
		internal static readonly List<Camera> cameras = new List<Camera>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal sealed class InvokeEntry { internal MonoBehaviour owner; internal string method; internal double at; }
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		// What a service stand-in answers on the next frame, as a platform's callbacks arrive later.
		internal static readonly List<Action> nextFrame = new List<Action>();
		internal static void Later(Action answer) { nextFrame.Add(answer); }
		internal static int deferral;
		internal static bool inFrame;

		internal static bool Live(GameObject go) => go != null && !go.isDestroyed && !go.isAsset;
		static bool CanRun(GameObject go) => deferral == 0 && Live(go) && go.activeInHierarchy;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static void RegisterComponent(Component c)
		{
			if (c is MonoBehaviour mb) behaviours.Add(mb);
			else if (c is Collider col) colliders.Add(col);
			else if (c is Rigidbody rb) bodies.Add(rb);
			else if (c is Camera cam) cameras.Add(cam);
		}

		internal static Component AddComponent(GameObject go, Type type)
		{
			if (go == null || go.isDestroyed) throw new MissingReferenceException("The object of type 'GameObject' has been destroyed but you are still trying to access it.");
			if (typeof(Transform).IsAssignableFrom(type))
			{
				if (type == typeof(RectTransform) && !(go.m_Transform is RectTransform)) MakeRect(go);
				return go.m_Transform;
			}
			if (typeof(EventSystems.UIBehaviour).IsAssignableFrom(type) || type == typeof(CanvasGroup) || type == typeof(Canvas)) MakeRect(go);
			var c = (Component)Activator.CreateInstance(type, true);
			c.m_GameObject = go;
			go.components.Add(c);
			Serializer.FillDefaults(c);
			RegisterComponent(c);
			if (c is MonoBehaviour mb && CanRun(go)) WakeOne(mb);
			return c;
		}

		// Swaps a plain Transform for a RectTransform in place (as UI components require one).
		internal static void MakeRect(GameObject go)
		{
			var old = go.m_Transform;
			if (old is RectTransform) return;
			var rt = new RectTransform { m_GameObject = go };
			rt.CopyPose(old);
			rt.m_Parent = old.m_Parent;
			if (old.m_Parent != null) old.m_Parent.children[old.m_Parent.children.IndexOf(old)] = rt;
			foreach (var ch in old.children) { ch.m_Parent = rt; rt.children.Add(ch); }
			old.children.Clear();
			go.components[go.components.IndexOf(old)] = rt;
			go.m_Transform = rt;
			old.isDestroyed = true;
		}

		// ---- lifecycle -------------------------------------------------------------
		static void WakeOne(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Send(mb, "Awake"); }
			if (!mb.isDestroyed && mb.m_Enabled && !mb.enabledCalled && CanRun(mb.m_GameObject)) { mb.enabledCalled = true; Send(mb, "OnEnable"); }
		}

		// Awake/OnEnable for everything that should be running (after a deferral ends), in creation order.
		internal static void WakeAll()
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.isDestroyed && CanRun(mb.m_GameObject) && (!mb.awoken || (mb.m_Enabled && !mb.enabledCalled))) WakeOne(mb);
		}

		internal static void ActivateTree(Transform t)
		{
			var go = t.m_GameObject;
			if (!CanRun(go)) return;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.isDestroyed && CanRun(go)) WakeOne(mb);
			foreach (var ch in t.children.ToArray()) ActivateTree(ch);
		}

		static void DeactivateTree(Transform t)
		{
			var go = t.m_GameObject;
			foreach (var c in go.components.ToArray())
				if (c is Rigidbody rb) { rb.m_Velocity = Vector3.zero; rb.m_AngularVelocity = Vector3.zero; }   // a body leaving the scene loses its motion
				else if (c is MonoBehaviour mb && !mb.isDestroyed)
				{
					StopCoroutines(mb);
					if (mb.enabledCalled) { mb.enabledCalled = false; Send(mb, "OnDisable"); }
				}
			foreach (var ch in t.children.ToArray()) if (ch.m_GameObject.m_Active) DeactivateTree(ch);
		}

		internal static void ActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was == now || go.isAsset) return;
			if (now) ActivateTree(go.m_Transform); else DeactivateTree(go.m_Transform);
		}

		internal static void ParentChanged(GameObject go, bool wasActive)
		{
			var p = go.m_Transform.m_Parent;
			bool asset = p != null && p.m_GameObject.isAsset;
			if (asset != go.isAsset)
			{
				if (asset && wasActive) DeactivateTree(go.m_Transform);
				SetAsset(go.m_Transform, asset);
				if (!asset) ActivateTree(go.m_Transform);
				return;
			}
			ActiveChanged(go, wasActive);
		}
		internal static void SetAsset(Transform t, bool asset)
		{
			t.m_GameObject.isAsset = asset;
			foreach (var ch in t.children) SetAsset(ch, asset);
		}

		// ---- destruction -------------------------------------------------------------
		internal static void DestroyNow(Object obj)
		{
			if (obj is null || obj.isDestroyed) return;
			if (obj is GameObject go)
			{
				bool wasActive = go.activeInHierarchy && Live(go);
				if (wasActive) DeactivateTree(go.m_Transform);
				DestroyTree(go.m_Transform);
				go.m_Transform.m_Parent?.children.Remove(go.m_Transform);
				go.m_Transform.m_Parent = null;
				go.m_Transform.Touch();
			}
			else if (obj is Transform) Debug.LogError("Destroying the transform component is not permitted. Destroy the game object instead.");
			else if (obj is Component c)
			{
				if (c is MonoBehaviour mb)
				{
					StopCoroutines(mb);
					invokes.RemoveAll(e => e.owner == mb);
					if (mb.enabledCalled) { mb.enabledCalled = false; Send(mb, "OnDisable"); }
					if (mb.awoken && !mb.destroyCalled) { mb.destroyCalled = true; Send(mb, "OnDestroy"); }
				}
				c.m_GameObject.components.Remove(c);
				c.isDestroyed = true;
			}
			else obj.isDestroyed = true;
		}

		static void DestroyTree(Transform t)
		{
			var go = t.m_GameObject;
			foreach (var c in go.components.ToArray())
				if (c is MonoBehaviour mb && !mb.isDestroyed)
				{
					StopCoroutines(mb);
					invokes.RemoveAll(e => e.owner == mb);
					if (mb.awoken && !mb.destroyCalled) { mb.destroyCalled = true; Send(mb, "OnDestroy"); }
				}
			foreach (var ch in t.children.ToArray()) DestroyTree(ch);
			foreach (var c in go.components) c.isDestroyed = true;
			go.isDestroyed = true;
		}

		internal static void Compact()
		{
			objects.RemoveAll(o => o.isDestroyed);
			behaviours.RemoveAll(o => o.isDestroyed);
			colliders.RemoveAll(o => o.isDestroyed);
			bodies.RemoveAll(o => o.isDestroyed);
			cameras.RemoveAll(o => o.isDestroyed);
			coroutines.RemoveAll(c => c.done);
		}

		internal static IEnumerable<Object> LiveOfType(Type type)
		{
			foreach (var go in objects.ToArray())
			{
				if (!Live(go) || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) yield return go;
				foreach (var c in go.components) if (type.IsInstanceOfType(c) && !c.isDestroyed) yield return c;
			}
		}

		internal static string PathOf(GameObject go)
		{
			string p = go.name;
			for (var t = go.m_Transform.m_Parent; t != null; t = t.m_Parent) p = t.m_GameObject.name + "/" + p;
			return p;
		}

		// ---- messages -------------------------------------------------------------------
		static readonly Dictionary<(Type, string), MethodInfo> methodCache = new Dictionary<(Type, string), MethodInfo>();
		const BindingFlags All = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methodCache.TryGetValue((type, name), out var m)) return m;
			for (var t = type; t != null && t != typeof(MonoBehaviour) && m == null; t = t.BaseType)
				foreach (var mi in t.GetMethods(All))
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; if (mi.GetParameters().Length == 0) break; }
			methodCache[(type, name)] = m;
			return m;
		}

		internal static void Send(MonoBehaviour mb, string name, object arg = null)
		{
			var m = FindMethod(mb.GetType(), name);
			if (m == null) return;
			var ps = m.GetParameters();
			if (ps.Length == 1 && (arg == null || !ps[0].ParameterType.IsInstanceOfType(arg))) return;
			Call(mb, m, ps.Length == 0 ? null : new[] { arg });
		}

		internal static int callDepth;   // > 0 while a script's message or invoke runs
		internal static void Call(object target, MethodInfo m, object[] args)
		{
			callDepth++;
			try { m.Invoke(target, args); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException ?? e); }
			finally { callDepth--; }
		}

		// ---- coroutines and invokes --------------------------------------------------------
		internal static Coroutine StartCoroutine(MonoBehaviour mb, IEnumerator routine)
		{
			if (routine == null) throw new NullReferenceException("routine is null");
			if (!mb.m_GameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + mb.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = mb };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour mb)
		{
			foreach (var co in coroutines) if (co.owner == mb) co.done = true;
		}

		static void Advance(Coroutine co)
		{
			while (true)
			{
				var top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); co.done = true; return; }
				if (co.done) return;
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; return; }
					continue;
				}
				object cur = top.Current;
				co.resumeFrame = Time.frameCount + 1;
				co.waitUntil = double.NegativeInfinity;
				co.waitFor = null;
				if (cur is WaitForSeconds w) co.waitUntil = Time.timeD + w.seconds;
				else if (cur is IEnumerator nested) { co.stack.Push(nested); continue; }
				else if (cur is Coroutine other) co.waitFor = other;
				return;
			}
		}

		static void RunCoroutines()
		{
			foreach (var co in coroutines.ToArray())
			{
				if (co.done || co.owner.isDestroyed) { co.done = true; continue; }
				if (Time.frameCount < co.resumeFrame || Time.timeD < co.waitUntil - 1e-6) continue;
				if (co.waitFor != null && !co.waitFor.done) continue;
				Advance(co);
			}
			coroutines.RemoveAll(c => c.done);
		}

		static void RunInvokes()
		{
			var due = invokes.FindAll(e => e.at <= Time.timeD + 1e-6);
			due.Sort((a, b) => a.at.CompareTo(b.at));
			foreach (var e in due)
			{
				if (!invokes.Remove(e) || e.owner.isDestroyed) continue;
				var m = FindMethod(e.owner.GetType(), e.method);
				if (m == null || m.GetParameters().Length != 0) Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.method + " couldn't be called.");
				else Call(e.owner, m, null);
			}
		}

		// ---- frame loop -------------------------------------------------------------------------
		static void ForEachRunning(string message, bool needStarted)
		{
			foreach (var mb in behaviours.ToArray())
				if (!mb.isDestroyed && mb.m_Enabled && (!needStarted || mb.started) && CanRun(mb.m_GameObject)) Send(mb, message);
		}

		// A script error inside a tween callback is logged and the frame goes on, as the engine does.
		static void Guard(Action a)
		{
			callDepth++;
			try { a(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { callDepth--; }
		}

		internal static void Step()
		{
			inFrame = true;
			try
			{
				Time.BeginFrame();
				Input.BeginFrame();
				Debug.lines.Clear();
				var answers = nextFrame.ToArray();
				nextFrame.Clear();
				foreach (var answer in answers) Guard(answer);
				while (Time.fixedAccumulator >= Time.fixedDeltaTime - 1e-7)
				{
					Time.BeginFixed();
					ForEachRunning("FixedUpdate", true);
					Guard(() => DG.Tweening.TweenEngine.FixedUpdate(Time.fixedDeltaTime));
					PhysicsWorld.Simulate(Time.fixedDeltaTime);
					Time.EndFixed();
				}
				// Start is sent here, after the fixed-step loop above, and that loop skips
				// behaviours that have not started, so a new script gets no FixedUpdate in its
				// first frame; in Unity, Start comes before the first FixedUpdate.
				foreach (var mb in behaviours.ToArray())
					if (!mb.isDestroyed && !mb.started && mb.awoken && mb.m_Enabled && CanRun(mb.m_GameObject)) { mb.started = true; Send(mb, "Start"); }
				ForEachRunning("Update", true);
				RunCoroutines();
				RunInvokes();
				Guard(() => DG.Tweening.TweenEngine.Update(Time.deltaTime, Time.unscaledDeltaTime));
				ForEachRunning("LateUpdate", true);
			}
			finally { inFrame = false; }
			SceneManager.RunPendingLoad();
			Compact();
		}

		internal static void Reset()
		{
			foreach (var go in objects.ToArray())
				if (!go.isDestroyed && go.m_Transform.m_Parent == null) DestroyNow(go);
			objects.Clear(); behaviours.Clear(); colliders.Clear(); bodies.Clear(); cameras.Clear();
			coroutines.Clear(); invokes.Clear(); nextFrame.Clear();
			deferral = 0; inFrame = false; callDepth = 0;
			PhysicsWorld.Clear();
			Time.Reset();
			Input.Reset();
			Debug.lines.Clear();
			DG.Tweening.TweenEngine.Clear();
		}
	}
}
