/*
 * Runs the two scripted tutorials when the tutorial event fires, and owns the overlay they share.
 * While enabled it listens for the game-progress state: FIRST_INSTALL starts step_01 and
 * FIRST_KADOSAKU starts step_02. Each step's completion callback moves the game manager to the
 * next state, FIRST_KADOSAKU and then FREE_PLAY. Steps call back into ShowFader and ShowDialog, so
 * opening the overlay pauses the game and closing it resumes it.
 */
using UnityEngine;

public class CT_Tutorial : MonoBehaviour {

    public UI_CanvasFader bg_fader;
    public UI_CanvasFader dialog_fader;

    public CT_TutorialMsg tut_dialog;

    public CT_Tutorial_Step step_01;
    public CT_Tutorial_Step step_02;

    void OnEnable() {
        CT_Event.OnTutorialE += CT_Event_OnTutorialE;
    }

    void OnDisable() {
        CT_Event.OnTutorialE -= CT_Event_OnTutorialE;
    }

    void CT_Event_OnTutorialE(GAME_PROGRESS_STATE state) {
        switch (state) {
            case GAME_PROGRESS_STATE.FIRST_INSTALL:
                Fire_Tut_01();
            break;
            case GAME_PROGRESS_STATE.FIRST_KADOSAKU:
                Fire_Tut_02();
                break;
            default: break;
        }
    }

    public void Fire_Tut_01() {
        step_01.StartTutorial(this, OnTutorialEnd_01);
    }
    public void Fire_Tut_02() {
        step_02.StartTutorial(this, OnTutorialEnd_02);
    }

    void OnTutorialEnd_01() {
        CT_GameManager.Instance.SetGameState(GAME_PROGRESS_STATE.FIRST_KADOSAKU);
    }

    void OnTutorialEnd_02() {
        CT_GameManager.Instance.SetGameState(GAME_PROGRESS_STATE.FREE_PLAY);
    }

    public void ToggleBG() {
        if (bg_fader.isWindowShowed) {
            ShowFader(false);
        } else {
            ShowFader(true);
        }
    }

    /// <summary>
    /// Opening first clears the dialog text, which the step then replaces with its message. It then
    /// sets the time scale to 0 and raises isTutorial. Closing clears isTutorial before it restores
    /// time scale 1.
    /// </summary>
    public void ShowFader(bool val) {

        if (val) {

            ShowDialog();

            bg_fader.ShowThis();
            dialog_fader.ShowThis();

            CT_GameManager.Instance.SetTimeScale(0.0f);

            CT_GameManager.Instance.isTutorial = true;

        } else {

            bg_fader.HideThis();
            dialog_fader.HideThis();

            CT_GameManager.Instance.isTutorial = false;
            CT_GameManager.Instance.SetTimeScale(1.0f);
        }

    }

    public void ShowDialog(string msg = "") {
        tut_dialog.DoDialog(msg);
    }

}
