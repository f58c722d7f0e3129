/*
 * Runs the main-menu view state machine: it tracks the current view, the one before it and a
 * fallback, shows and hides the matching UI_Animator from CT_UI_ViewHolder, and moves the 3D car
 * and parallax background to suit each view. Navigation arrives from CT_UI_ButtonHolder through
 * OnGoToView, from CT_Event view-change requests through RedirectViewTo, and from the back-button
 * event through OnBack. A 0.4 second lock set by WaitTransition drops view changes made while a
 * switch is still animating. UpdateStatusBar runs after each switch to set the profile, news line
 * and back button for the new view.
 */
using UnityEngine;
using DG.Tweening;
using KadoSaku.Api;

public class CT_UI_Controller : MonoBehaviour {
	/// <summary>
	/// True for transitionTime seconds after a view switch; OnGoToView and BackView return early
	/// while it is set.
	/// </summary>
	private bool isTransitioning = false;
	private float transitionTime = 0.4f;

	/// <summary>
	/// Fallback that BackView uses when the previous view was the rewards view; Start sets it to
	/// MAIN_MENU.
	/// </summary>
	public MAIN_UI_STATE GrandLastView;
	public MAIN_UI_STATE LastView;
	public MAIN_UI_STATE CurrentView;


	public CT_UI_ButtonHolder GameButtonHolder;
	public CT_UI_ViewHolder GameViewHolder;

	public UI_Animator View_Profile;
	public UI_Animator View_NewsLine;
	public UI_ScrollerRect back_btn_scroller;

	public GameObject LayerView_BG;
	public Transform LayerView_Car3D;
	public Transform BgMapParalax;
	
	void OnEnable()
	{
		CT_Event.OnBackButtonE += OnBack;
		CT_Event.OnChangeViewUI_E += RedirectViewTo;
		KadoSaku.Api.KS.Authentication.onLoginEvent += KadoSaku_Api_KS_Authentication_onLoginEvent;
	}

	void OnDisable()
	{
		CT_Event.OnBackButtonE -= OnBack;
		CT_Event.OnChangeViewUI_E -= RedirectViewTo;
		KadoSaku.Api.KS.Authentication.onLoginEvent -= KadoSaku_Api_KS_Authentication_onLoginEvent;
	}

	/// <summary>
	/// A successful login adds 1 to the Reward_Hunter achievement; failed results are ignored.
	/// </summary>
	void KadoSaku_Api_KS_Authentication_onLoginEvent (IActionResult result)
    {
        if (result.IsSuccess)
        {
			//Register Achivement
			CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Reward_Hunter, 1);
		}
    }

	/// <summary>
	/// On the main menu, back asks whether to quit; in every other view it switches back to
	/// LastView.
	/// </summary>
	public void OnBack()
	{
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		switch (CurrentView) 
		{
			case MAIN_UI_STATE.MAIN_MENU:
				CT_UIM_PopWindow.Instance.Show_YesNo_Dialog("Do You Want To Exit The Game?", OnDialogExit_Yes, 0f, "Yes", "No");
				break;

			default:
				BackView ();
				break;
		}
	}

	void OnDialogExit_Yes()
	{
		Application.Quit();
	}
	
	void Start () {
		GrandLastView = MAIN_UI_STATE.MAIN_MENU;

		GameButtonHolder.InitButton (this);
		isTransitioning = false;
		transitionTime = 0.4f;

		ShowMainMenu();

	}

	/// <summary>
	/// The sequence exists only to fire the unlock callback after transitionTime; it runs on scaled
	/// time, so a time scale of zero would keep the lock set.
	/// </summary>
	void WaitTransition()
	{
		isTransitioning = true;

		Sequence PlayingSequence = DOTween.Sequence();
		PlayingSequence.InsertCallback(transitionTime, () => isTransitioning = false);
	}

	/// <summary>
	/// MAP_SELECTION and IAP_SHOP are switched directly, without the click sound or the transition
	/// lock, and LastView is forced to MAIN_MENU so back returns to the main menu wherever the
	/// request came from; other targets go through OnGoToView.
	/// </summary>
	void RedirectViewTo(MAIN_UI_STATE target)
	{
		switch (target) 
		{
			case MAIN_UI_STATE.MAP_SELECTION:

				MoveCarToRightScreen();
				GameViewHolder.GetView(CurrentView).HideThis();
				LastView = MAIN_UI_STATE.MAIN_MENU;
                CurrentView = target;
				GameViewHolder.GetView(CurrentView).ShowThis();
                UpdateStatusBar();

                
				break;

			case MAIN_UI_STATE.IAP_SHOP:
			
				MoveCarToRightScreen();
				GameViewHolder.GetView(CurrentView).HideThis();
				LastView = MAIN_UI_STATE.MAIN_MENU;
				CurrentView = target;
				GameViewHolder.GetView(CurrentView).ShowThis();
                UpdateStatusBar();
				break;

			default:
				OnGoToView (target);
				break;
		}
	}

	/// <summary>
	/// The click sound plays even when the lock rejects the switch. Example: going from MAIN_MENU
	/// to VEHICLES sets LastView to MAIN_MENU and CurrentView to VEHICLES, hides the menu and shows
	/// the car shop.
	/// </summary>
	public void OnGoToView(MAIN_UI_STATE target)
	{
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		if (isTransitioning) 
		{
			return;
		}

		WaitTransition();

		LastView = CurrentView;
		CurrentView = target;

		// quick fix due stats bar
		if(target != MAIN_UI_STATE.KADO_SAKU)
		{
			// The rewards view opens over the current view, so LastView stays visible beneath it.
			GameViewHolder.GetView (LastView).HideThis();		
		}

		GameViewHolder.GetView (CurrentView).ShowThis();
		UpdateStatusBar();
	}

	void BackView()
	{
		// quick fix due stats bar
		if(LastView == MAIN_UI_STATE.KADO_SAKU)
		{
			LastView = GrandLastView;
		}

		// After the substitution above, this only holds when GrandLastView is itself the rewards
		// view.
		if (isTransitioning || LastView == MAIN_UI_STATE.KADO_SAKU) 
		{
			return;
		}

		WaitTransition();

		GameViewHolder.GetView (CurrentView).HideThis();
		GameViewHolder.GetView (LastView).ShowThis();

		// Swapping means that from VEHICLES with LastView MAIN_MENU, one back shows MAIN_MENU and
		// leaves LastView as VEHICLES.
		MAIN_UI_STATE TempState = CurrentView;
		CurrentView = LastView;
		LastView = TempState;

		UpdateStatusBar();
	}


	/// <summary>
	/// Leaves the menu by loading the gameplay scene; no transition lock or view state is involved.
	/// </summary>
	public void OnGoToGame()
	{
		CT_Event.GoToScene(GAME_SCENE_NAMES.GAME_PLAY);
	}
	
	/// <summary>
	/// Turns on the profile, background and car layers before the first switch, then starts the
	/// menu music.
	/// </summary>
	public void ShowMainMenu(){
		View_Profile.ShowThis();

		LayerView_BG.SetActive(true);
		LayerView_Car3D.gameObject.SetActive(true);
		OnGoToView (MAIN_UI_STATE.MAIN_MENU);

		CT_Event.PlayGameAudio(GameAudioTypes.MUSIC_MAIN_MENU);
	}

    /// <summary>
    /// The rewards view and any view without a case leave the status bar as it is, so the rewards
    /// overlay keeps whatever the view beneath it set.
    /// </summary>
    void UpdateStatusBar(){
        switch (CurrentView) {
		case MAIN_UI_STATE.MAIN_MENU:

			MoveCarToRightScreen();
            View_Profile.ShowThis ();
            View_NewsLine.ShowThis ();
            back_btn_scroller.HideThis ();
			break;

		case MAIN_UI_STATE.KADO_SAKU:

			break;

        case MAIN_UI_STATE.ACHIEVEMENT:

            View_Profile.HideThis ();
            View_NewsLine.HideThis ();
            back_btn_scroller.ShowThis ();
			break;

		case MAIN_UI_STATE.VEHICLES:

			MoveCarToLeftScreen();

            View_Profile.ShowThis ();
            back_btn_scroller.ShowThis ();
			break;

		case MAIN_UI_STATE.IAP_SHOP:

            back_btn_scroller.ShowThis ();
            View_NewsLine.HideThis ();
			break;


		case MAIN_UI_STATE.SETTING:

            View_Profile.HideThis ();
            View_NewsLine.HideThis ();
            back_btn_scroller.ShowThis ();
			break;

		case MAIN_UI_STATE.MAP_SELECTION:

            back_btn_scroller.ShowThis ();
			break;
		}
    }

	/// <summary>
	/// These tweens last 0.3 seconds, inside the 0.4 second transition lock; only the vehicles view
	/// parks the car on the left, while the main menu, map and shop paths use the right-hand pose.
	/// </summary>
	void MoveCarToLeftScreen()
	{
		Vector3 move = new Vector3(-1f, -1f, 8f);
		Vector3 rotation = new Vector3(10f, 200f, 15f);

		LayerView_Car3D.DOLocalMove(move, 0.3f).SetEase(Ease.OutSine);
		LayerView_Car3D.DOLocalRotate(rotation, 0.3f).SetEase(Ease.OutSine);

		BgMapParalax.DOLocalMove(new Vector3(1.2f, 0.8f, 0f), 0.3f).SetEase(Ease.OutSine);
		BgMapParalax.DOLocalRotate(new Vector3(0f, 180f, 3f), 0.3f).SetEase(Ease.OutSine);

	}
	void MoveCarToRightScreen()
	{
		Vector3 move = new Vector3(2f, -1f, 8f);
		Vector3 rotation = new Vector3(10f, 240f, 15f);
		
		LayerView_Car3D.DOLocalMove(move, 0.3f).SetEase(Ease.OutSine);
		LayerView_Car3D.DOLocalRotate(rotation, 0.3f).SetEase(Ease.OutSine);
		
		BgMapParalax.DOLocalMove(new Vector3(3f, 1.1f, 0f), 0.3f).SetEase(Ease.OutSine);
		BgMapParalax.DOLocalRotate(new Vector3(0f, 180f, 355f), 0.3f).SetEase(Ease.OutSine);
	}
}
