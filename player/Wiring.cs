using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// What a scene file and the inspector do for the scene builders: objects in a hierarchy, fields
/// set by name (private [SerializeField] ones too), leaf UI references filled with children named
/// after their fields, and the TextAssets of the game's Data folder.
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

	// ---- fields ----------------------------------------------------------------------

	/// <summary>Sets a field by name on target, private and base-class fields included.</summary>
	public static void Set(object target, string field, object value)
	{
		Field(target.GetType(), field).SetValue(target, value);
	}

	/// <summary>Reads a field by name on target, private and base-class fields included.</summary>
	public static T Get<T>(object target, string field)
	{
		return (T)Field(target.GetType(), field).GetValue(target);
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

	static readonly Type[] LeafTypes = { typeof(Text), typeof(Button), typeof(Image), typeof(CanvasGroup), typeof(RectTransform) };

	/// <summary>
	/// Gives every serialized field of component whose type is Text, Button, Image, CanvasGroup or
	/// RectTransform and which is still null a new child named after the field holding one. Fields
	/// hidden from the inspector are left alone. Returns the component.
	/// </summary>
	public static T Fill<T>(T component) where T : Component
	{
		foreach (var f in SerializedFields(component.GetType()))
		{
			if (Array.IndexOf(LeafTypes, f.FieldType) < 0) continue;
			if (f.GetValue(component) is UnityEngine.Object current && current != null) continue;
			f.SetValue(component, NewLeaf(f.FieldType, f.Name, component.gameObject));
		}
		return component;
	}

	static object NewLeaf(Type type, string name, GameObject parent)
	{
		if (type == typeof(Button)) return Btn(name, parent);
		if (type == typeof(RectTransform)) return UI(name, parent).transform;
		var go = UI(name, parent);
		return go.AddComponent(type);
	}

	static IEnumerable<FieldInfo> SerializedFields(Type type)
	{
		for (var t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			foreach (var f in t.GetFields(InstanceFields))
				if (!f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsDefined(typeof(HideInInspector), false)
					&& (f.IsPublic || f.IsDefined(typeof(SerializeField), false)))
					yield return f;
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
