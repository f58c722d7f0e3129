/*
 * Switches the in-game UI between play, pause, result and an empty state in response to CT_Event
 * view-change and back-button events. OnGoToView shows and hides the views from
 * CT_UI_GameViewHolder and records the target in CurrentView. A 0.4 second lock set by
 * WaitTransition drops switches requested during an animation.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Game_Controller : MonoBehaviour {
	private bool isTransitioning = false;
	private float transitionTime = 0.4f;

	public GAME_UI_STATE CurrentView;

	public CT_UI_GameViewHolder GameViewHolder;

	void OnEnable()
	{
		CT_Event.OnChangeViewGame_E += OnGoToView;
		CT_Event.OnBackButtonE += CT_Event_OnBackButtonE;
	}

	void OnDisable()
	{
		CT_Event.OnChangeViewGame_E -= OnGoToView;
		CT_Event.OnBackButtonE -= CT_Event_OnBackButtonE;
	}

	/// <summary>
	/// Back toggles between the game view and the pause window; on the result and game-over screens
	/// it does nothing.
	/// </summary>
	void CT_Event_OnBackButtonE ()
    {
        switch (CurrentView)
        {
            
            case GAME_UI_STATE.GAME_RESULT:
                break;

            case GAME_UI_STATE.PAUSE_WINDOW:
                OnGoToView(GAME_UI_STATE.GAME_VIEW);
                break;

            case GAME_UI_STATE.GAME_OVER:
                break;

            case GAME_UI_STATE.GAME_VIEW:
                OnGoToView(GAME_UI_STATE.PAUSE_WINDOW);
                break;

                
        }
    }

	/// <summary>
	/// The click sound plays even when the lock drops the request, and a dropped request leaves
	/// CurrentView unchanged.
	/// </summary>
	public void OnGoToView(GAME_UI_STATE target)
	{
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		if (isTransitioning) 
		{
			return;
		}
		
		WaitTransition();
		
		switch (target) {
		case GAME_UI_STATE.GAME_VIEW:
			CT_GameManager.Instance.SetTimeScale(0);

			GameViewHolder.GetView(GAME_UI_STATE.GAME_RESULT).HideThis();
			GameViewHolder.GetView(GAME_UI_STATE.PAUSE_WINDOW).HideThis();
			GameViewHolder.GetView(GAME_UI_STATE.GAME_VIEW).ShowThis();

			break;

		// The pause window opens over the game view, which stays shown.
		case GAME_UI_STATE.PAUSE_WINDOW:
			GameViewHolder.GetView(GAME_UI_STATE.PAUSE_WINDOW).ShowThis();
			break;

		case GAME_UI_STATE.GAME_RESULT:
			CT_GameManager.Instance.SetTimeScale(1);

			// The pause window is hidden instantly while the game view animates out.
			GameViewHolder.GetView(GAME_UI_STATE.PAUSE_WINDOW).InstantHide();
			GameViewHolder.GetView(GAME_UI_STATE.GAME_VIEW).HideThis();

			GameViewHolder.GetView(GAME_UI_STATE.GAME_RESULT).ShowThis();
			break;

		case GAME_UI_STATE.GAME_EMPTY:
			// Hide Iamge Will Later Tweening To Reduce GC
			GameViewHolder.GetView(GAME_UI_STATE.GAME_RESULT).InstantHide();
            GameViewHolder.GetView(GAME_UI_STATE.PAUSE_WINDOW).InstantHide();
			GameViewHolder.GetView(GAME_UI_STATE.GAME_VIEW).InstantHide();
			break;
		}

		// Recorded for every target, including states with no case above.
		CurrentView = target;
	}

	
	void WaitTransition()
	{
		isTransitioning = true;
		Sequence PlayingSequence = DOTween.Sequence();
		// Runs on unscaled time, so the lock still releases after 0.4 real seconds even if Unity's
		// time scale is zero.
		PlayingSequence.SetUpdate(true);
		PlayingSequence.InsertCallback(transitionTime, () => isTransitioning = false);
	}

}
