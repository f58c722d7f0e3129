using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Reflection;
using System.Text;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine player's part: registers the scenes and assets, loads scene 0 and turns command lines
/// into frames, taps and input. Program.cs feeds it standard input; tests drive it in-process.
/// Debug.Log output goes to standard output; what a command itself reports (errors, `screen`) is
/// returned by Execute and also written to the output given at construction.
/// </summary>
public class GamePlayer
{
	/// <summary>Build index, name and builder of each scene.</summary>
	public static readonly (int index, string name, Action build)[] Scenes =
	{
		(0, "SPLASH_LOAD", Scene_Splash.Build),
		(1, "PLATFORM_SPLASH", Scene_PlatformSplash.Build),
		(2, "MAIN_MENU", Scene_MainMenu.Build),
		(3, "GAME_PLAY", Scene_GamePlay.Build),
		(4, "MAP_EDITOR", Scene_MapEditor.Build),
	};

	readonly TextWriter output;

	/// <summary>The saved-progress folder of this run.</summary>
	public string DataDir { get; private set; }

	public GamePlayer(TextWriter output = null)
	{
		this.output = output;
	}

	/// <summary>
	/// A program start: the engine is reset, saved progress lives in dataDir (a new temp folder
	/// when null), Random is seeded when a seed is given, and scene 0 is loaded, its game manager
	/// with the inspector flag isFreshData set when freshData is.
	/// </summary>
	public void Start(int? seed, string dataDir, bool freshData = false)
	{
		EnginePlayer.Reset();
		DataDir = string.IsNullOrEmpty(dataDir) ? NewDataDir() : Path.GetFullPath(dataDir);
		Directory.CreateDirectory(DataDir);
		EnginePlayer.DataPath = DataDir;
		if (seed.HasValue) EnginePlayer.Seed(seed.Value);

		foreach (var scene in Scenes) EnginePlayer.RegisterScene(scene.index, scene.name, scene.build);
		RegisterAssets();
		ConfigureRewardsPlatform();

		Scene_Splash.FreshData = freshData;
		SceneManager.LoadScene(0);
	}

	public static string NewDataDir()
	{
		string dir = Path.Combine(Path.GetTempPath(), "taxi-game-" + Guid.NewGuid().ToString("N").Substring(0, 8));
		Directory.CreateDirectory(dir);
		return dir;
	}

	/// <summary>
	/// What Resources.Load finds: a clip for every voice-over line (MC_AudioController loads
	/// "Voice Over/&lt;cast&gt;/&lt;state&gt;/&lt;line&gt;").
	/// </summary>
	static void RegisterAssets()
	{
		var voiceOver = JsonConvert.DeserializeObject<Dictionary<VO_CAST, List<DH_PassengerVO>>>(Wiring.Data("VoiceOver.json").text);
		foreach (var cast in voiceOver)
			foreach (var vo in cast.Value)
			{
				RegisterClip(cast.Key, VO_GAME_STATE.REQUEST_TAXI, vo.Request);
				RegisterClip(cast.Key, VO_GAME_STATE.ON_PICKED_UP, vo.Pick_Up);
				RegisterClip(cast.Key, VO_GAME_STATE.MAD, vo.Mad);
				RegisterClip(cast.Key, VO_GAME_STATE.ON_ARRIVED, vo.Arrived);
			}
	}

	/// <summary>
	/// The rewards platform's configuration, as its server holds it: the points each reward
	/// achievement pays, under the id that GameParam names for that value.
	/// </summary>
	static void ConfigureRewardsPlatform()
	{
		foreach (int points in new[] { 10, 15, 20, 25, 35, 50, 75, 100, 150, 200, 250, 500 })
			KadoSaku.Api.KS.ConfigureAchievement(GameParam.GetKadoPoinAchievementID(points), points);
	}

	static void RegisterClip(VO_CAST cast, VO_GAME_STATE state, string line)
	{
		if (string.IsNullOrEmpty(line)) return;
		EnginePlayer.RegisterAsset("Voice Over/" + cast + "/" + state + "/" + line, new AudioClip { name = line });
	}

	// ---- commands ----------------------------------------------------------------------

	/// <summary>
	/// Runs one command line and returns what it reports (empty when it reports nothing). Blank
	/// lines and lines starting with '#' are skipped. Errors are reported as "error: ..." lines and
	/// never stop the player.
	/// </summary>
	public string Execute(string line)
	{
		var sb = new StringBuilder();
		try
		{
			Run(line ?? "", sb);
		}
		catch (Exception e)
		{
			sb.AppendLine("error: " + line + ": " + (e is TargetInvocationException && e.InnerException != null ? e.InnerException : e).Message);
		}
		string result = sb.ToString();
		if (output != null && result.Length > 0)
		{
			output.Write(result);
			output.Flush();
		}
		return result;
	}

	void Run(string line, StringBuilder sb)
	{
		var args = Tokens(line);
		if (args.Count == 0 || args[0].StartsWith("#")) return;
		string cmd = args[0].ToLowerInvariant();

		switch (cmd)
		{
			case "wait":
				Need(args, 2, "wait S");
				float seconds = Number(args[1]);
				if (seconds < 0f) throw new ArgumentException("seconds must not be negative");
				EnginePlayer.Run(seconds);
				break;
			case "tap":
				Need(args, 2, "tap PATH");
				Tap(string.Join(" ", args.GetRange(1, args.Count - 1)), sb);
				break;
			case "key":
			case "hold":
			case "release":
				Need(args, 2, cmd + " K");
				KeyCode key = Key(args[1]);
				if (cmd == "key") EnginePlayer.PressKey(key);
				else if (cmd == "hold") EnginePlayer.HoldKey(key);
				else EnginePlayer.ReleaseKey(key);
				// One frame, so the scripts see the key at once.
				EnginePlayer.Step();
				break;
			case "mouse":
				Need(args, 3, "mouse X Y");
				EnginePlayer.SetMouse(Number(args[1]), Number(args[2]));
				break;
			case "scroll":
				Need(args, 2, "scroll V");
				EnginePlayer.SetScroll(Number(args[1]));
				EnginePlayer.Step();
				break;
			case "call":
				Need(args, 3, "call PATH Method [args]");
				Call(args[1], args[2], args.GetRange(3, args.Count - 3), sb);
				break;
			case "screen":
				PrintScreen(sb);
				break;
			case "scene":
				Need(args, 2, "scene NAME|INDEX");
				LoadScene(args[1]);
				break;
			default:
				sb.AppendLine("error: unknown command: " + line.Trim());
				break;
		}
	}

	/// <summary>Clicks the Button at path as the event system does, if it is active and interactable.</summary>
	void Tap(string path, StringBuilder sb)
	{
		var go = FindObject(path);
		var button = go.GetComponent<Button>();
		if (button == null) { sb.AppendLine("error: no Button at " + path); return; }
		if (!button.IsActive()) { sb.AppendLine("error: " + path + " is not active"); return; }
		if (!button.IsInteractable()) { sb.AppendLine("error: " + path + " is not interactable"); return; }
		button.OnPointerClick(new PointerEventData { position = Input.mousePosition });
	}

	/// <summary>
	/// Invokes a public method (or property accessor) by name on the first component at path that
	/// has one taking as many arguments, as an event trigger or an inspector-wired button can;
	/// arguments are converted to the parameter types (numbers, bools, strings, enum names). A
	/// returned value is reported.
	/// </summary>
	void Call(string path, string method, List<string> callArgs, StringBuilder sb)
	{
		var go = FindObject(path);
		foreach (var component in go.GetComponents<Component>())
		{
			var m = FindMethod(component.GetType(), method, callArgs.Count);
			if (m == null) continue;
			var ps = m.GetParameters();
			var values = new object[ps.Length];
			for (int i = 0; i < ps.Length; i++) values[i] = Convert(callArgs[i], ps[i].ParameterType);
			object result = m.Invoke(component, values);
			if (m.ReturnType != typeof(void)) sb.AppendLine(path + " " + method + ": " + (result ?? "null"));
			return;
		}
		sb.AppendLine("error: no component at " + path + " has " + method + " with " + callArgs.Count + " argument(s)");
	}

	static MethodInfo FindMethod(Type type, string name, int argCount)
	{
		const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
		for (var t = type; t != null; t = t.BaseType)
			foreach (var m in t.GetMethods(flags))
				if (m.Name == name && !m.ContainsGenericParameters && m.GetParameters().Length == argCount) return m;
		return null;
	}

	static object Convert(string text, Type type)
	{
		if (type == typeof(string)) return text;
		if (type.IsEnum) return Enum.Parse(type, text, true);
		return System.Convert.ChangeType(text, type, CultureInfo.InvariantCulture);
	}

	/// <summary>Every active Text, in hierarchy order, as "PATH: text" (line breaks shown as \n).</summary>
	void PrintScreen(StringBuilder sb)
	{
		foreach (var go in EnginePlayer.AllObjects())
			if (go.transform.parent == null) ScreenTree(go.transform, sb);
	}

	static void ScreenTree(Transform t, StringBuilder sb)
	{
		if (!t.gameObject.activeSelf) return;
		var text = t.GetComponent<Text>();
		if (text != null && text.enabled)
			sb.AppendLine(EnginePlayer.PathOf(t.gameObject) + ": " + text.text.Replace("\r", "").Replace("\n", "\\n"));
		for (int i = 0; i < t.childCount; i++) ScreenTree(t.GetChild(i), sb);
	}

	static void LoadScene(string nameOrIndex)
	{
		foreach (var scene in Scenes)
		{
			if (scene.name == nameOrIndex || scene.index.ToString(CultureInfo.InvariantCulture) == nameOrIndex)
			{
				SceneManager.LoadScene(scene.index);
				return;
			}
		}
		throw new ArgumentException("no scene " + nameOrIndex);
	}

	// ---- parsing -----------------------------------------------------------------------------

	static GameObject FindObject(string path)
	{
		var go = EnginePlayer.Find(path);
		if (go == null) throw new ArgumentException("no object at " + path);
		return go;
	}

	static void Need(List<string> args, int count, string usage)
	{
		if (args.Count < count) throw new ArgumentException("usage: " + usage);
	}

	static float Number(string text)
	{
		return float.Parse(text, NumberStyles.Float, CultureInfo.InvariantCulture);
	}

	static KeyCode Key(string name)
	{
		KeyCode key;
		if (!Enum.TryParse(name, true, out key) || int.TryParse(name, out _)) throw new ArgumentException("no KeyCode " + name);
		return key;
	}

	/// <summary>Words separated by blanks; "double quotes" keep blanks inside one word.</summary>
	static List<string> Tokens(string line)
	{
		var tokens = new List<string>();
		var current = new StringBuilder();
		bool quoted = false, any = false;
		foreach (char c in line)
		{
			if (c == '"') { quoted = !quoted; any = true; continue; }
			if (char.IsWhiteSpace(c) && !quoted)
			{
				if (any) tokens.Add(current.ToString());
				current.Clear();
				any = false;
				continue;
			}
			current.Append(c);
			any = true;
		}
		if (any) tokens.Add(current.ToString());
		return tokens;
	}
}
