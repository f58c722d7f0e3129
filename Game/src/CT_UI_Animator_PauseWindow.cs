/*
 * Runs the pause window. Showing freezes the game time scale and mutes sound effects while the
 * window opens, then restores the player's setting after 0.3 seconds. Hiding closes the window.
 * Outside the tutorial it counts 3, 2, 1 one second apart before ResumeGame clears the text, fades
 * the background and sets the time scale back to 1. Every sequence here runs on unscaled time
 * because the game clock is stopped while they play.
 */
using DG.Tweening;
using UnityEngine.UI;
using UnityEngine;

public class CT_UI_Animator_PauseWindow : UI_Animator {
    public UI_ImageFader fader_bg;
    public UI_FadeAndScalle fade_scale_window;

    Sequence animatorSeq;

    public CT_UIM_GamePause pause_manager;

    public Text txtCountDown;

    private void InitAnimator() {
        if(animatorSeq != null && animatorSeq.IsActive()) {
            animatorSeq.Kill();
        }
        animatorSeq = DOTween.Sequence();
        // Unscaled update is needed, because at time scale 0 a normal sequence would never reach
        // its callbacks.
        animatorSeq.SetUpdate(true);
    }

    public override void ShowThis() {
        InitAnimator();

        // The setting is captured before muting, so the 0.3 second callback restores the player's
        // choice rather than the muted state.
        bool lastSetting = CT_GameManager.Instance.PlayerProgress.Setting_SFX;
        CT_Event.SetSfx(false);
        txtCountDown.gameObject.SetActive(false);
        txtCountDown.text = string.Empty;
        CT_GameManager.Instance.SetTimeScale(0.0f);
        pause_manager.SetUpWindow();
        fade_scale_window.ShowThis();
        fader_bg.ShowThis();

        animatorSeq.InsertCallback(0.3f, () => {
            CT_Event.SetSfx(lastSetting);
        });
    }

    public override void HideThis() {
        InitAnimator();
        // The show's SFX restore may have been killed with its sequence, so the setting is applied
        // here.
        CT_Event.SetSfx(CT_GameManager.Instance.PlayerProgress.Setting_SFX);
        fade_scale_window.HideThis();

        txtCountDown.gameObject.SetActive(true);
        // In the tutorial the game resumes immediately, without the countdown.
        if(!CT_GameManager.Instance.isTutorial) {
            animatorSeq.InsertCallback(0.0f, () => {
                PunchTextSize("3");
            });

            animatorSeq.InsertCallback(1.0f, () => {
                PunchTextSize("2");
            });

            animatorSeq.InsertCallback(2.0f, () => {
                PunchTextSize("1");
            });

            // Resume comes at 3.0 seconds, one second after "1", keeping the same spacing as the
            // counts.
            animatorSeq.InsertCallback(3.0f, ResumeGame);
        } else {
            ResumeGame();
        }
    }

    private void ResumeGame() {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_COUNT_GO);
        txtCountDown.text = string.Empty;
        txtCountDown.gameObject.SetActive(false);
        fader_bg.HideThis();
        CT_GameManager.Instance.SetTimeScale(1.0f);
    }

    public override void InstantShow() {
        fade_scale_window.InstantShow();
        fader_bg.InstantShow();
    }

    public override void InstantHide() {
        fade_scale_window.InstantHide();
        fader_bg.InstantHide();
    }

    private Sequence PunchSeq;
    bool isPunchingText;
    private void PunchTextSize(string msg) {
        // While a punch is still running, a new one returns early and its text is not shown. Each
        // punch lasts 0.56 seconds, which fits inside the one second spacing.
        if(isPunchingText) {
            return;
        }
        isPunchingText = true;

        if(PunchSeq != null && PunchSeq.IsActive()) {
            PunchSeq.Kill();
        }
        PunchSeq = DOTween.Sequence();
        PunchSeq.SetEase(Ease.Linear);
        PunchSeq.SetUpdate(true); // the count runs while the time scale is 0
        txtCountDown.text = msg;

        // The text grows to 1.5 times its size over 0.3 seconds, then shrinks back to normal
        // between 0.31 and 0.56 seconds.
        float scl = 1.5f;
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_COUNT_DOWN);
        PunchSeq.Insert(0.0f, 
            txtCountDown.transform.DOScale(new Vector3(scl, scl, scl), 0.3f).SetEase(Ease.Linear)
        );
        PunchSeq.Insert(0.31f,
            txtCountDown.transform.DOScale(Vector3.one, 0.25f).SetEase(Ease.Linear)
        );

        PunchSeq.OnComplete(() => {
            isPunchingText = false;
        });
    }
}
