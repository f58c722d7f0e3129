/*
 * Turns the hardware Escape key into the game's back action and holds it off while a platform view
 * is open. When the KS view-state event reports a view closing, the key is re-armed and a back
 * event plus a status-bar refresh are raised. On Escape, an open dialog is closed first and a
 * 0.4-second lock starts. Otherwise a back event is raised unless that lock is running or a
 * tutorial is on. DebugKeys maps keys to music, reset, start, game-over and steering events.
 */
using UnityEngine;
using DG.Tweening;
using KadoSaku.Api;
using Fentaza;

public class CT_EditorDebugKeys : MonoBehaviour {

	public bool isCanHardBackBtn = false;


	void OnEnable()
	{
		// The handler is attached only if KS has finished initialising when this component is
		// enabled, so if init completes later, view-state changes are not heard.
		if (KS.IsInitComplete) {
			KS.onViewStateChangedEvent += KS_onViewStateChangedEvent;
		}
	}

	void OnDisable()
	{
		if (KS.IsInitComplete) {
			KS.onViewStateChangedEvent -= KS_onViewStateChangedEvent;
		}
	}

	void KS_onViewStateChangedEvent(bool isViewShown)
	{
		if (isViewShown) {
			isCanHardBackBtn = false;
		} else {
			// Closing a view both re-arms the key and raises a back event, as if Escape had been
			// pressed.
			isCanHardBackBtn = true;
			CT_Event.BackButton ();
			CT_Event.UpdateStatusBar ();
		}
	}

	void Start () {
		isCanHardBackBtn = true;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetKeyDown(KeyCode.Escape) && isCanHardBackBtn)
		{
			// An open dialog takes priority, so this press only closes it and never reaches the
			// back event.
			if (CT_UIM_PopWindow.Instance.isDialogShowed) {
				CT_UIM_PopWindow.Instance.HideDialog ();
				WaitTransition ();
			} else { 

				// isTransitioning is set only by WaitTransition, so this blocks further presses
				// for 0.4 seconds after a dialog closes.
				if (isTransitioning) {
					return;
				}

				if(!CT_GameManager.Instance.isTutorial) CT_Event.BackButton ();
			}

		}

	}

	public bool isTransitioning = false;

	void WaitTransition()
	{
		isTransitioning = true;
		// A sequence holding just one callback works as a 0.4-second timer that clears the lock.
		DOTween.Sequence ().InsertCallback (0.4f, () => {
			isTransitioning = false;
		});
	}

	void DebugKeys()
	{
		if (Input.GetKeyDown (KeyCode.LeftShift)) {
			AudioController.PlayMusic ("BuildMode");
		}
		if (Input.GetKeyDown (KeyCode.RightShift)) {
			AudioController.PlayMusic ("SamRivers");
		}
		// RESET
		if (Input.GetKeyDown (KeyCode.E)) {
			CT_Event.ResetGame ();
		}
		// start
		if (Input.GetKeyDown (KeyCode.R)) {
			CT_Event.StartGame ();
		}
		// TEST END
		if (Input.GetKeyDown (KeyCode.T)) {
			CT_Event.EndGame (GAME_END_TYPE.GAME_OVER);
		}
		// test gerak
		if (Input.GetKeyDown (KeyCode.A)) {
			CT_Event.OnInput_Left_Down ();
		}
		if (Input.GetKeyUp (KeyCode.A)) {
			CT_Event.OnInput_Left_Up ();
		}

		if (Input.GetKeyDown (KeyCode.D)) {
			CT_Event.OnInput_Right_Down ();
		}
		if (Input.GetKeyUp (KeyCode.D)) {
			CT_Event.OnInput_Right_Up ();
		}

		if (Input.GetKeyUp (KeyCode.Q)) {
			CT_Event.OnInput_NosBooster ();
		}
	}


}
