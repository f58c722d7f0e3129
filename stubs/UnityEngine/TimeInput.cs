// Engine stand-in (UnityEngine): simulated Time, Input driven by the player, Debug output.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		static float m_TimeScale = 1f;
		internal static double timeD, fixedAccumulator;
		static float dt, udt;
		static bool inFixed;
		static int frames;

		public static float timeScale
		{
			get => m_TimeScale;
			set { if (value < 0f || float.IsNaN(value)) throw new ArgumentException("Time.timeScale is out of range."); m_TimeScale = value; }
		}
		public static float deltaTime => inFixed ? fixedDeltaTime : dt;
		public static float unscaledDeltaTime => udt;
		public static float fixedDeltaTime { get; set; } = 0.02f;
		public static int frameCount => frames;

		internal static void BeginFrame()
		{
			frames++;
			udt = EnginePlayer.FrameTime;
			dt = udt * m_TimeScale;
			timeD += dt;
			fixedAccumulator += dt;
		}
		internal static void BeginFixed() { fixedAccumulator -= fixedDeltaTime; inFixed = true; }
		internal static void EndFixed() { inFixed = false; }
		internal static void Reset()
		{
			m_TimeScale = 1f; timeD = fixedAccumulator = 0; dt = udt = 0; inFixed = false; frames = 0;
			fixedDeltaTime = 0.02f;
		}
	}

	public enum KeyCode
	{
		Tab = 9, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, D = 100, E, Q = 113, R, S, T, W = 119, X,
		Keypad1 = 257, Keypad2, Keypad3, Keypad4, KeypadPlus = 270, KeypadEnter,
		UpArrow = 273, DownArrow, RightArrow, LeftArrow,
		RightShift = 303, LeftShift, LeftControl = 306,
		Mouse0 = 323, Mouse1, Mouse2,
	}

	public static class Input
	{
		static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> queuedDown = new HashSet<KeyCode>(), queuedUp = new HashSet<KeyCode>(), releaseNext = new HashSet<KeyCode>(), pressOnce = new HashSet<KeyCode>();
		static Vector3 mouse;
		static float scroll, queuedScroll;

		public static bool GetKeyDown(KeyCode k) => down.Contains(k);
		public static bool GetKey(KeyCode k) => held.Contains(k);
		public static bool GetKeyUp(KeyCode k) => up.Contains(k);
		public static Vector3 mousePosition => mouse;
		public static float GetAxis(string axisName)
		{
			// Only the scroll-wheel axis exists here, so any other name throws; Unity throws only
			// for an axis missing from the project's input settings.
			if (axisName == "Mouse ScrollWheel") return scroll;
			throw new ArgumentException("Input Axis " + axisName + " is not setup.");
		}

		internal static void Press(KeyCode k) { queuedDown.Add(k); pressOnce.Add(k); }
		internal static void Hold(KeyCode k) { queuedDown.Add(k); pressOnce.Remove(k); }
		internal static void Release(KeyCode k) { queuedUp.Add(k); }
		internal static void SetMouse(float x, float y) { mouse = new Vector3(x, y, 0f); }
		internal static void SetScroll(float v) { queuedScroll = v; }

		internal static void BeginFrame()
		{
			down.Clear(); up.Clear();
			foreach (var k in releaseNext) if (held.Remove(k)) up.Add(k);
			releaseNext.Clear();
			foreach (var k in queuedDown) { if (held.Add(k)) down.Add(k); if (pressOnce.Contains(k)) releaseNext.Add(k); }
			foreach (var k in queuedUp) if (!queuedDown.Contains(k) && held.Remove(k)) up.Add(k); else if (queuedDown.Contains(k)) releaseNext.Add(k);
			queuedDown.Clear(); queuedUp.Clear(); pressOnce.Clear();
			scroll = queuedScroll; queuedScroll = 0f;
		}
		internal static void Reset()
		{
			held.Clear(); down.Clear(); up.Clear(); queuedDown.Clear(); queuedUp.Clear(); releaseNext.Clear(); pressOnce.Clear();
			mouse = Vector3.zero; scroll = queuedScroll = 0f;
		}
	}

	public static class Debug
	{
		// Lines drawn this frame (DrawLine/DrawRay); nothing renders them here.
		internal static readonly List<(Vector3 from, Vector3 to)> lines = new List<(Vector3, Vector3)>();
		public static void Log(object message) => Console.Out.WriteLine(Text(message));
		/// <summary>
		/// Warnings and errors go to standard output as plain lines with no level, unlike Unity,
		/// which marks each one as a warning or an error in its log.
		/// </summary>
		public static void LogWarning(object message) => Console.Out.WriteLine(Text(message));
		/// <summary>
		/// The context object is ignored here, while Unity uses it to point at that object in the
		/// editor.
		/// </summary>
		public static void LogWarning(object message, Object context) => Console.Out.WriteLine(Text(message));
		public static void LogError(object message) => Console.Out.WriteLine(Text(message));
		public static void LogException(Exception e) => Console.Out.WriteLine(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		public static void DrawLine(Vector3 start, Vector3 end) => lines.Add((start, end));
		public static void DrawRay(Vector3 start, Vector3 dir) => lines.Add((start, start + dir));
		static string Text(object m) => m == null ? "Null" : m.ToString();
	}

	public class MissingReferenceException : Exception { public MissingReferenceException(string message) : base(message) { } }
}
