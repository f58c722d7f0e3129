/*
 * Binds the music, sound-effect and shadow toggles to the player's saved settings. SetUpWindow
 * wires the toggle callbacks on its first call only, then on every call sets each toggle from
 * PlayerProgress. Each toggle change is passed to the matching game-manager setter.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_UIM_Settings_General : MonoBehaviour {
    public bool isInitialized = false;  
    //sound
    public UI_Btn_Toggle btnToggle_music;
    public UI_Btn_Toggle btnToggle_sfx;
    public UI_Btn_Toggle btnToggle_shadow;

    public GameObject _settingShadow;

    void OnEnable() {

        // The shadow setting row is switched on each time the panel is enabled.
        _settingShadow.SetActive(true);
    }

    public void SetUpWindow() {

        if (isInitialized) {
            UpdateView();
        } else {
            InitToggle();
            UpdateView();
        }
        
    }

    void InitToggle() {
        btnToggle_music.InitToggle();
        btnToggle_sfx.InitToggle();
        btnToggle_shadow.InitToggle();
        
        btnToggle_music.InitToggleCallback(OnToggle_Music);
        btnToggle_sfx.InitToggleCallback(OnToggle_Sfx);
        btnToggle_shadow.InitToggleCallback(OnToggle_Shadow);

        // Keeps later SetUpWindow calls from wiring the callbacks a second time.
        isInitialized = true;

    }


  

    

    void UpdateView() {

        btnToggle_music.SetToggle(CT_GameManager.Instance.PlayerProgress.Setting_Music);
        btnToggle_sfx.SetToggle(CT_GameManager.Instance.PlayerProgress.Setting_SFX);
        btnToggle_shadow.SetToggle(CT_GameManager.Instance.PlayerProgress.Setting_Shadow);
    }

    void OnToggle_Music(bool val) {
        Debug.Log("OnToggle_Music " + val);

        CT_GameManager.Instance.SetMusic(val);
    }

    void OnToggle_Sfx(bool val) {
        Debug.Log("OnToggle_Sfx " + val);
        CT_GameManager.Instance.SetSfx(val);
    }

    void OnToggle_Shadow(bool val) {
        Debug.Log("OnToggle_Shadow " + val);

        CT_GameManager.Instance.SetShadow(val);

    }

}
