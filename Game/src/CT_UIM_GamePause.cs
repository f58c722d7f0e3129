// CT_UIM_GamePause.cs
//
// Use:  Pause window with quit, resume and setting toggles

using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_GamePause : MonoBehaviour {
	
	// referendcing
	public Button btnQuitGame;
	public Button btnResumeGame;
	public bool isInitialized;
	
	public UI_Btn_Toggle btnToggle_music;
	public UI_Btn_Toggle btnToggle_sfx;
	public UI_Btn_Toggle btnToggle_shadow;
	
	public GameObject _settingShadow;
	
	/// <summary>
	/// Button listeners are added once here; quitting ends the game with the QUIT end type, while
	/// resuming only raises the shared back-button event and does not hide or close anything
	/// itself.
	/// </summary>
	void Start(){
		btnQuitGame.onClick.AddListener(()=>{        
			CT_Event.EndGame(GAME_END_TYPE.QUIT);
		});
		
		btnResumeGame.onClick.AddListener(()=>{        
			CT_Event.BackButton();
		});
		
		// The shadow setting object is switched on when this component starts, whatever state the
		// scene left it in.
		_settingShadow.SetActive(true);
	}
	
	/// <summary>
	/// Must be called each time the window opens so the toggles match the saved settings; toggle
	/// setup and callback registration happen only on the first call.
	/// </summary>
	public void SetUpWindow()
	{
		if(isInitialized)
		{
			UpdateView();
		}else{
			// Setup runs before the first UpdateView so each toggle is initialised and has its
			// callback before its state is set.
			InitToggle();
			UpdateView();
		}
	}

	void InitToggle()
	{
		btnToggle_music.InitToggle();
		btnToggle_sfx.InitToggle();
		btnToggle_shadow.InitToggle();

		btnToggle_music.InitToggleCallback(OnToggle_Music);
		btnToggle_sfx.InitToggleCallback(OnToggle_Sfx);
		btnToggle_shadow.InitToggleCallback(OnToggle_Shadow);

		isInitialized = true;
	}

	void UpdateView()
	{
		// States are re-read from PlayerProgress on every opening, so a setting changed elsewhere
		// shows correctly the next time the window appears.
		btnToggle_music.SetToggle( CT_GameManager.Instance.PlayerProgress.Setting_Music );
		btnToggle_sfx.SetToggle( CT_GameManager.Instance.PlayerProgress.Setting_SFX );
		btnToggle_shadow.SetToggle( CT_GameManager.Instance.PlayerProgress.Setting_Shadow );
	}
	
	//---------------------------------------------------------
	// sfx
	//---------------------------------------------------------
	void OnToggle_Music(bool val)
	{
		Debug.Log("OnToggle_Music "+val);
		// Each toggle callback logs the new value and passes it straight to the game manager; this
		// window stores no setting of its own.
		CT_GameManager.Instance.SetMusic(val);
	}
	
	void OnToggle_Sfx(bool val)
	{
		Debug.Log("OnToggle_Sfx "+val);
		CT_GameManager.Instance.SetSfx(val);
	}
	
	void OnToggle_Shadow(bool val)
	{
		Debug.Log("OnToggle_Shadow "+val);
		CT_GameManager.Instance.SetShadow(val);
	}
	
	//---------------------------------------------------------
}
