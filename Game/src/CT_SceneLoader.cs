using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using DG.Tweening;

/// <summary>
/// Loads the scene asked for with CT_Event.GoToScene. The screen transition is shown first, the
/// scene loads once it covers the screen, and it is hidden over the new scene. Lives on the object
/// kept across loads, so it outlives the scene that asked.
/// </summary>
public class CT_SceneLoader : MonoBehaviour {

	public float transitionTime = 0.5f;

	Sequence loadSeq;

	void OnEnable () {
		CT_Event.OnChangeSceneE += OnChangeScene;
	}

	void OnDisable () {
		CT_Event.OnChangeSceneE -= OnChangeScene;
	}

	void OnChangeScene (GAME_SCENE_NAMES scene_name)
	{
		// A second request before the load replaces the first, so one scene loads.
		if (loadSeq != null && loadSeq.IsActive ()) {
			loadSeq.Kill ();
		}

		CT_Event.ShowScreenTransition ();

		loadSeq = DOTween.Sequence ();
		// Unscaled time, so a change asked while the time scale is 0 still happens.
		loadSeq.SetUpdate (true);
		loadSeq.InsertCallback (transitionTime, () => {
			StartCoroutine (LoadScene (scene_name));
		});
	}

	IEnumerator LoadScene (GAME_SCENE_NAMES scene_name)
	{
		// The enum name is the scene's name in the build list.
		SceneManager.LoadScene (scene_name.ToString ());
		// The load completes at the end of this frame; the new scene's transition is hidden on the next.
		yield return null;
		CT_Event.HideScreenTransition ();
	}
}
