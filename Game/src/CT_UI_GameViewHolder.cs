/*
 * Maps each in-game UI state to its UI_Animator for CT_UI_Game_Controller; only GAME_VIEW,
 * PAUSE_WINDOW and GAME_RESULT have a view, and any other state returns null.
 */
using UnityEngine;

public class CT_UI_GameViewHolder : MonoBehaviour {

	public UI_Animator VIEW_GAME_VIEW;
	public UI_Animator VIEW_PAUSE_WINDOW;
	public UI_Animator VIEW_GAME_RESULT;

	public UI_Animator GetView(GAME_UI_STATE TargetView)
	{
		UI_Animator animator = null ;
		switch (TargetView) {
		case GAME_UI_STATE.GAME_VIEW:
			animator = VIEW_GAME_VIEW;
			break;

		case GAME_UI_STATE.PAUSE_WINDOW:
			animator = VIEW_PAUSE_WINDOW;
			break;

		case GAME_UI_STATE.GAME_RESULT:
			animator = VIEW_GAME_RESULT;
			break;
		}

		return animator;
	}
}
