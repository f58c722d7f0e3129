/*
 * Runs a splash scene whose route depends on RedirectType. With SPLASH_LOAD it waits three
 * seconds, then shows a disclaimer to new players or loads build index 1. Agreeing through the
 * disclaimer button clears the new-data flag and redirects. With any other type it plays the
 * splash sound, starts TTCore, and redirects three seconds after the init callback. For MAIN_MENU,
 * redirecting sends an analytics event and routes new games to gameplay and returning players to
 * the main menu. Other values do nothing there.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using KadoSaku.Api;
using Fentaza.Core;
using Fentaza.Analytics;
using System;

public class CT_SplashScreen : MonoBehaviour {

	public GAME_SCENE_NAMES RedirectType;
	public UI_FadeAndScalle disclaimer;
	public Button btn_disclaimer;
	// Use this for initialization
	void Start () {
		if (btn_disclaimer) {
			btn_disclaimer.onClick.AddListener (OnAgreeDisclaimer);
		}

		AnimateSplash ();
	}

	void AnimateSplash()
	{
		if (RedirectType == GAME_SCENE_NAMES.SPLASH_LOAD) {
			// Invoke finds the method by its string name, so renaming CheckIsFirstInstall silently
			// stops the delayed call.
			Invoke ("CheckIsFirstInstall", 3f);
		} else { 
			InitPlatfrom ();
		}
	}

	void PlaySplashSound()
	{
		CT_Event.PlayGameAudio (GameAudioTypes.SFX_SPLASH_FENTAZA);
	}

	void InitPlatfrom()
	{
		PlaySplashSound ();
		// The callback ignores status and exception, so the redirect happens whether or not init
		// succeeded.
		TTCore.Init (delegate(bool status, Exception ex) {
			Invoke ("RedirectScene",3f);
		});
	}

	void CheckIsFirstInstall()
	{
		if (CT_GameManager.Instance.PlayerProgress.is_new_data) {
			//show disclaimer first
			disclaimer.ShowThis (null);
		} else { 
			RedirectScene ();
		}
	}

	void OnAgreeDisclaimer()
	{
		CT_GameManager.Instance.PlayerProgress.is_new_data = false;
		RedirectScene ();
	}

	void RedirectScene()
	{
		switch (RedirectType) {
		case GAME_SCENE_NAMES.SPLASH_LOAD:
			// Loads by build index, so reordering scenes in the build settings changes where this
			// goes.
			SceneManager.LoadScene (1);
			break;
		case GAME_SCENE_NAMES.MAIN_MENU:

			CT_Event.PushAnalytic(GAME_ANALYTIC.T01_USER_IDENTIFIER, null);

			Debug.Log ("<color=magenta> LINK ON , GAME START!!  </color>");

			
			if (CT_GameManager.Instance.PlayerProgress.Game_State == GAME_PROGRESS_STATE.NEW_GAME) {
				// if does't exist DB
				CT_Event.PushAnalytic(GAME_ANALYTIC.T03_START_PLAY, null);
				CT_Event.GoToScene (GAME_SCENE_NAMES.GAME_PLAY);
			} else {
				// if already player
				CT_Event.GoToScene (GAME_SCENE_NAMES.MAIN_MENU);
			}

			break;
		}
	}

}
