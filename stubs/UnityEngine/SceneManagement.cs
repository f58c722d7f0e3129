// Engine stand-in (UnityEngine.SceneManagement): scenes are builders registered by the player.
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
	/// <summary>
	/// Carries only a name here; Unity's Scene also has buildIndex, path and isLoaded.
	/// </summary>
	public struct Scene
	{
		internal string m_Name;
		public string name => m_Name;
	}

	public static class SceneManager
	{
		internal static readonly SortedDictionary<int, (string name, Action build)> scenes = new SortedDictionary<int, (string, Action)>();
		static Scene active = new Scene { m_Name = "" };
		static int? pending;

		public static Scene GetActiveScene() => active;
		public static void LoadScene(int sceneBuildIndex)
		{
			if (!scenes.ContainsKey(sceneBuildIndex))
			{
				Debug.LogError("Scene with build index " + sceneBuildIndex + " couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			if (Engine.inFrame || Engine.callDepth > 0) pending = sceneBuildIndex; else Load(sceneBuildIndex);
		}
		/// <summary>
		/// Matches only a registered name in this stub; Unity also accepts a scene path here.
		/// </summary>
		public static void LoadScene(string sceneName)
		{
			foreach (var kv in scenes)
				if (kv.Value.name == sceneName) { LoadScene(kv.Key); return; }
			Debug.LogError("Scene '" + sceneName + "' couldn't be loaded because it has not been added to the build settings.");
		}

		// A load asked for by a script happens when the (next) frame ends, as in the engine.
		internal static void RunPendingLoad()
		{
			if (pending == null) return;
			int i = pending.Value; pending = null;
			Load(i);
		}

		static void Load(int index)
		{
			foreach (var go in Engine.objects.ToArray())
				if (!go.isDestroyed && !go.isAsset && !go.dontDestroy && go.m_Transform.m_Parent == null) Engine.DestroyNow(go);
			Engine.Compact();
			var entry = scenes[index];
			active = new Scene { m_Name = entry.name };
			Engine.deferral++;
			try { entry.build(); }
			finally { Engine.deferral--; }
			if (Engine.deferral == 0) Engine.WakeAll();
		}

		internal static void Reset() { scenes.Clear(); pending = null; active = new Scene { m_Name = "" }; }
	}
}
