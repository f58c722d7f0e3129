using UnityEngine;

/// <summary>
/// Base for a component reached through a static Instance. Awake sets Instance, so the last one to
/// wake replaces earlier ones. Asked for before any has woken, Instance looks for one in the scene and
/// otherwise creates one on its own object, kept across scene loads.
/// </summary>
public class SingletonMonoBehaviour<T> : MonoBehaviour where T : SingletonMonoBehaviour<T>
{
	private static T instance;

	public static T Instance
	{
		get
		{
			if (instance == null) {
				instance = FindObjectOfType<T> ();
			}
			if (instance == null) {
				GameObject host = new GameObject (typeof(T).Name);
				DontDestroyOnLoad (host);
				instance = host.AddComponent<T> ();
			}
			return instance;
		}
	}

	protected virtual void Awake ()
	{
		instance = (T)this;
	}

	protected virtual void OnDestroy ()
	{
		if (instance == this) {
			instance = null;
		}
	}
}
