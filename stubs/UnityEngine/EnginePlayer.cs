// Engine stand-in (UnityEngine): what the engine player does from outside: scenes, assets, frames, input.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EnginePlayer
	{
		public const float FrameTime = 1f / 60f;
		internal static int quitCount;
		internal static readonly List<string> openedUrls = new List<string>();

		public static string DataPath { get; set; } = System.IO.Path.GetTempPath();

		public static void RegisterScene(int buildIndex, string name, Action build) { SceneManager.scenes[buildIndex] = (name, build); }
		public static void RegisterAsset(string path, Object asset) { Resources.assets[path] = asset; }

		// A GameObject that is an asset: it and the children put under it get no lifecycle and are not scene objects.
		public static GameObject NewPrefab(string name)
		{
			var go = new GameObject(name);
			go.isAsset = true;
			return go;
		}

		public static void Seed(int seed) => Random.InitState(seed);

		public static void Step() => Engine.Step();
		public static void Run(float seconds)
		{
			int frames = (int)Math.Floor(seconds / FrameTime + 1e-4);
			for (int i = 0; i < frames; i++) Engine.Step();
		}

		public static void PressKey(KeyCode k) => Input.Press(k);
		public static void HoldKey(KeyCode k) => Input.Hold(k);
		public static void ReleaseKey(KeyCode k) => Input.Release(k);
		public static void SetMouse(float x, float y) => Input.SetMouse(x, y);
		public static void SetScroll(float v) => Input.SetScroll(v);
		public static void SetMouseButton(int button, bool down)
		{
			var k = KeyCode.Mouse0 + button;
			if (down) Input.Hold(k); else Input.Release(k);
		}

		public static GameObject Find(string path)
		{
			var parts = path.Trim('/').Split('/');
			foreach (var go in Engine.objects)
			{
				if (go.isDestroyed || go.isAsset || go.m_Transform.m_Parent != null || go.name != parts[0]) continue;
				var t = parts.Length == 1 ? go.m_Transform : go.m_Transform.Find(string.Join("/", parts, 1, parts.Length - 1));
				if (t != null) return t.m_GameObject;
			}
			return null;
		}

		public static IEnumerable<GameObject> AllObjects()
		{
			foreach (var go in Engine.objects.ToArray()) if (!go.isDestroyed && !go.isAsset) yield return go;
		}

		public static string PathOf(GameObject go) => Engine.PathOf(go);
		public static int QuitCount => quitCount;
		public static List<string> OpenedUrls => openedUrls;

		// Raised at the end of Reset(), after every object is destroyed: stand-ins with static state start afresh.
		public static event Action Resetting;

		public static void Reset()
		{
			Engine.Reset();
			SceneManager.Reset();
			Resources.assets.Clear();
			quitCount = 0;
			openedUrls.Clear();
			Resetting?.Invoke();
		}
	}
}
