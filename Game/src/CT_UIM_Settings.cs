/*
 * Drives the settings panel's three tabs: general, support and credits. Each tab handler plays the
 * button sound, prepares its section, sets the title and shows its own window while hiding the
 * other two; CloseAllWindow hides all three. OnTab_General is public, unlike the other tab
 * handlers, and it refreshes both the general and the play-service sections.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CT_UIM_Settings : MonoBehaviour {


    public CT_UIM_Settings_General setting_general;
    public CT_UIM_Settings_Support setting_support;
    public CT_UIM_Settings_PlayService setting_playService;

    public UI_FadeAndScalle window_sound;
    public UI_FadeAndScalle window_Support;
    public UI_FadeAndScalle window_Credits;

    public Text txtSettingTitle;
    public Text txtGameVersion;

    public Button btnTab_Sound;
    public Button btnTab_Support;
    public Button btnTabCredits;

	// Use this for initialization
	void Start () {

        btnTab_Sound.onClick.AddListener(OnTab_General);
        btnTab_Support.onClick.AddListener(OnTab_Support);
        btnTabCredits.onClick.AddListener(OnTab_Credits); 
	}

    public void OnTab_General() {

        PlayButtonSound();

        setting_general.SetUpWindow();
        setting_playService.SetUpWindow();

        txtSettingTitle.text = "General Setting";
        // The version text is written only when the general tab opens.
        txtGameVersion.text = GameParam.GAME_VERSION;

        window_sound.ShowThis();
        window_Support.HideThis();
        window_Credits.HideThis();
    }

    void OnTab_Support() {

        PlayButtonSound();

        setting_support.SetUpWindow();

        txtSettingTitle.text = "Customer Support";

        window_sound.HideThis();
        window_Support.ShowThis();
        window_Credits.HideThis();
    }


    /// <summary>
    /// Credits need no setup call; only the title and window visibility change.
    /// </summary>
    void OnTab_Credits() {
        PlayButtonSound();

        txtSettingTitle.text = "Credits";

        window_sound.HideThis();
        window_Support.HideThis();
        window_Credits.ShowThis();
    }

    public void CloseAllWindow() {
        PlayButtonSound();
        window_sound.HideThis();
        window_Support.HideThis();
        window_Credits.HideThis();
    }


    void PlayButtonSound() {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
    }
}
