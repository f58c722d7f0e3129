using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file and the inspector do for the scene builders: objects in a hierarchy, fields
/// set by name (private [SerializeField] ones too) and the TextAssets of the game's Data folder.
/// </summary>
public static class Wiring
{
	const BindingFlags InstanceFields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;

	// ---- objects ---------------------------------------------------------------------

	/// <summary>A new object, under parent when one is given (local pose kept as set).</summary>
	public static GameObject Obj(string name, GameObject parent = null)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>A new UI object (with a RectTransform), under parent when one is given.</summary>
	public static GameObject UI(string name, GameObject parent = null)
	{
		var go = new GameObject(name, typeof(RectTransform));
		if (parent != null) go.transform.SetParent(parent.transform, false);
		return go;
	}

	/// <summary>A new child object holding a T; UI components get a UI object.</summary>
	public static T Child<T>(string name, GameObject parent) where T : Component
	{
		bool ui = typeof(UnityEngine.EventSystems.UIBehaviour).IsAssignableFrom(typeof(T)) || typeof(T) == typeof(CanvasGroup) || typeof(T) == typeof(RectTransform);
		var go = ui ? UI(name, parent) : Obj(name, parent);
		return go.GetComponent<T>() ?? go.AddComponent<T>();
	}

	/// <summary>A Text child showing text.</summary>
	public static Text Label(string name, GameObject parent, string text)
	{
		var label = Child<Text>(name, parent);
		label.text = text;
		return label;
	}

	/// <summary>A Button child with its Image and, when a label is given, a Text child "Text".</summary>
	public static Button Btn(string name, GameObject parent, string label = null)
	{
		var go = UI(name, parent);
		var image = go.AddComponent<Image>();
		var button = go.AddComponent<Button>();
		button.image = image;
		if (label != null) Label("Text", go, label);
		return button;
	}

	/// <summary>The scene's camera, tagged MainCamera.</summary>
	public static Camera MainCamera(string name = "Main Camera")
	{
		var go = Obj(name);
		go.tag = "MainCamera";
		return go.AddComponent<Camera>();
	}

	/// <summary>The scene's directional light, with soft shadows, and the script that follows the Shadow setting.</summary>
	public static void DirectionalLight()
	{
		var light = Obj("Directional Light").AddComponent<Light>();
		light.shadows = LightShadows.Soft;
		light.gameObject.AddComponent<CT_ShadowLight>().mLight = light;
	}

	/// <summary>A new UI object holding a Canvas, under parent when one is given.</summary>
	public static GameObject Canvas(string name, GameObject parent = null)
	{
		var go = UI(name, parent);
		go.AddComponent<Canvas>();
		return go;
	}

	// ---- hidden panels -----------------------------------------------------------------
	// The parts an animator shows start hidden, as the scene holds them: inactive, at their hidden
	// position, scale or alpha. Each helper puts the animator on host and hides target; the
	// (name, parent) forms make a new UI object that is both.

	/// <summary>A scroller on host sliding target between show and hide; target starts hidden.</summary>
	public static UI_ScrollerRect Scroller(GameObject host, GameObject target, Vector2 show, Vector2 hide)
	{
		var scroller = host.AddComponent<UI_ScrollerRect>();
		scroller.rect_to_scroll = (RectTransform)target.transform;
		scroller.showPost = show;
		scroller.hidePost = hide;
		scroller.rect_to_scroll.anchoredPosition = hide;
		target.SetActive(false);
		return scroller;
	}

	public static UI_ScrollerRect Scroller(string name, GameObject parent, Vector2 show, Vector2 hide)
	{
		var go = UI(name, parent);
		return Scroller(go, go, show, hide);
	}

	/// <summary>A scaler on host growing target from scale 0; target starts hidden.</summary>
	public static UI_ScallerRect Scaller(GameObject host, GameObject target)
	{
		var scaller = host.AddComponent<UI_ScallerRect>();
		scaller.rect_to_scroll = (RectTransform)target.transform;
		scaller.hideScale = 0f;
		target.transform.localScale = Vector3.zero;
		target.SetActive(false);
		return scaller;
	}

	public static UI_ScallerRect Scaller(string name, GameObject parent)
	{
		var go = UI(name, parent);
		return Scaller(go, go);
	}

	/// <summary>A fader on host fading target's CanvasGroup; target starts hidden.</summary>
	public static UI_CanvasFader CanvasFader(GameObject host, GameObject target)
	{
		var fader = host.AddComponent<UI_CanvasFader>();
		fader.canvasToFade = Group(target);
		fader.hideAlpha = 0f;
		target.SetActive(false);
		return fader;
	}

	public static UI_CanvasFader CanvasFader(string name, GameObject parent)
	{
		var go = UI(name, parent);
		return CanvasFader(go, go);
	}

	/// <summary>A fade-and-scale on host for target's CanvasGroup; target starts hidden.</summary>
	public static UI_FadeAndScalle FadeScale(GameObject host, GameObject target)
	{
		var fade = host.AddComponent<UI_FadeAndScalle>();
		fade.canvasToFade = Group(target);
		fade.hideAlpha = 0f;
		fade.hideScale = 0f;
		target.transform.localScale = Vector3.zero;
		target.SetActive(false);
		return fade;
	}

	public static UI_FadeAndScalle FadeScale(string name, GameObject parent)
	{
		var go = UI(name, parent);
		return FadeScale(go, go);
	}

	/// <summary>A fader on host fading target's Image, a clear black, up to showAlpha; target starts hidden.</summary>
	public static UI_ImageFader ImageFader(GameObject host, GameObject target, float showAlpha)
	{
		var fader = host.AddComponent<UI_ImageFader>();
		fader.imageToFade = target.GetComponent<Image>() ?? target.AddComponent<Image>();
		fader.imageToFade.color = new Color(0f, 0f, 0f, 0f);
		fader.hideAlpha = 0f;
		fader.showAlpha = showAlpha;
		target.SetActive(false);
		return fader;
	}

	public static UI_ImageFader ImageFader(string name, GameObject parent, float showAlpha)
	{
		var go = UI(name, parent);
		return ImageFader(go, go, showAlpha);
	}

	static CanvasGroup Group(GameObject target)
	{
		var group = target.GetComponent<CanvasGroup>() ?? target.AddComponent<CanvasGroup>();
		group.alpha = 0f;
		return group;
	}

	// ---- fields ----------------------------------------------------------------------

	/// <summary>Sets a field by name on target, private and base-class fields included.</summary>
	public static void Set(object target, string field, object value)
	{
		Field(target.GetType(), field).SetValue(target, value);
	}

	static FieldInfo Field(Type type, string name)
	{
		for (var t = type; t != null; t = t.BaseType)
		{
			var f = t.GetField(name, InstanceFields);
			if (f != null) return f;
		}
		throw new MissingFieldException(type.Name, name);
	}

	// ---- data ------------------------------------------------------------------------

	/// <summary>The game's Data folder, copied next to the game's assembly by its build.</summary>
	public static string DataFolder
	{
		get { return Path.Combine(Path.GetDirectoryName(typeof(CT_GameManager).Assembly.Location), "Data"); }
	}

	/// <summary>A TextAsset with the contents of a file of the Data folder, named after the file.</summary>
	public static TextAsset Data(string fileName)
	{
		string path = Path.Combine(DataFolder, fileName);
		if (!File.Exists(path)) throw new FileNotFoundException("No data file " + fileName + " in " + DataFolder, path);
		return new TextAsset(File.ReadAllText(path)) { name = Path.GetFileNameWithoutExtension(fileName) };
	}
}
