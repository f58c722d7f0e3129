// Engine stand-in (UnityEngine): assets as plain holders, renderers, lights, audio, Camera, Screen, Resources,
// Application, SystemInfo and WWW.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Copies only the name here; Unity's copy also takes the source's shader and properties.
	/// </summary>
	public class TextAsset : Object
	{
		readonly string m_Text;
		public TextAsset(string text) { m_Text = text ?? ""; }
		public string text => m_Text;
		public override string ToString() => m_Text;
	}

	public class Texture : Object { }
	public class Sprite : Object { }
	public class Material : Object
	{
		public Material() { }
		public Material(Material source) { name = source.name; }
	}
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		[SerializeField] internal Material m_SharedMaterial;
		internal bool ownMaterial;
		// Reading gives this renderer its own copy, as the engine does; assigning shares the given one.
		public Material material
		{
			get
			{
				if (m_SharedMaterial != null && !ownMaterial) { m_SharedMaterial = new Material(m_SharedMaterial) { name = m_SharedMaterial.name + " (Instance)" }; ownMaterial = true; }
				return m_SharedMaterial;
			}
			set { m_SharedMaterial = value; ownMaterial = false; }
		}
	}
	public class MeshRenderer : Renderer { }

	public enum LightShadows { None, Hard, Soft }
	// A light keeps its shadow type; nothing renders.
	public class Light : Behaviour
	{
		[SerializeField] LightShadows m_Shadows;
		public LightShadows shadows { get => m_Shadows; set => m_Shadows = value; }
	}

	// Audio output can't be had: the source keeps its clip and whether it was last played or stopped.
	public class AudioSource : Behaviour
	{
		[SerializeField] internal AudioClip m_Clip;
		[SerializeField] internal float m_Volume = 1f;
		internal bool playing;
		public AudioClip clip { get => m_Clip; set => m_Clip = value; }
		public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
		public void Play() { playing = m_Clip != null; }
		public void Stop() { playing = false; }
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1280 by 720 here; Unity reports the actual screen or window size.
		/// </summary>
		public static int width => 1280;
		public static int height => 720;
	}

	public class Camera : Behaviour
	{
		[SerializeField] internal bool m_Orthographic;
		[SerializeField] internal float m_OrthographicSize = 5f, m_FieldOfView = 60f, m_NearClip = 0.3f;
		public bool orthographic { get => m_Orthographic; set => m_Orthographic = value; }
		public float orthographicSize { get => m_OrthographicSize; set => m_OrthographicSize = value; }
		internal float aspect => (float)Screen.width / Screen.height;
		public static Camera main
		{
			get
			{
				foreach (var c in Engine.cameras)
					if (!c.isDestroyed && c.m_Enabled && Engine.Live(c.m_GameObject) && c.m_GameObject.activeInHierarchy && c.CompareTag("MainCamera")) return c;
				return null;
			}
		}
		public Ray ScreenPointToRay(Vector3 pos)
		{
			float nx = pos.x / Screen.width * 2f - 1f, ny = pos.y / Screen.height * 2f - 1f;
			var t = transform;
			Vector3 f = t.forward, r = t.right, u = t.up;
			if (m_Orthographic)
			{
				Vector3 o = t.position + r * (nx * m_OrthographicSize * aspect) + u * (ny * m_OrthographicSize) + f * m_NearClip;
				return new Ray(o, f);
			}
			float th = Mathf.Tan(m_FieldOfView * 0.5f * Mathf.Deg2Rad);
			Vector3 d = (f + r * (nx * th * aspect) + u * (ny * th)).normalized;
			return new Ray(t.position + d * (m_NearClip / Vector3.Dot(d, f)), d);
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		/// <summary>
		/// Looks only in the in-memory assets table; Unity loads from the project's Resources
		/// folders.
		/// </summary>
		public static Object Load(string path) => assets.TryGetValue(path, out var a) && a ? a : null;
		public static T Load<T>(string path) where T : Object => Load(path) as T;
	}

	public enum DeviceType { Desktop }

	public static class SystemInfo
	{
		public static string deviceModel => "Stand-in Device";
		public static string deviceName => Environment.MachineName;
		public static string operatingSystem => Environment.OSVersion.ToString();
		public static DeviceType deviceType => DeviceType.Desktop;
	}

	public static class Application
	{
		public static string dataPath => EnginePlayer.DataPath;
		/// <summary>
		/// Only counts the call and prints a line here; Unity's Quit closes the player.
		/// </summary>
		public static void Quit() { EnginePlayer.quitCount++; Console.Out.WriteLine("Application.Quit"); }
		public static void OpenURL(string url) { EnginePlayer.openedUrls.Add(url); Console.Out.WriteLine("Application.OpenURL " + url); }
	}

	public sealed class WWW
	{
		// Form-style escaping: spaces become '+', everything else outside the unreserved set is %-escaped.
		public static string EscapeURL(string s) => Uri.EscapeDataString(s).Replace("%20", "+");
	}
}
