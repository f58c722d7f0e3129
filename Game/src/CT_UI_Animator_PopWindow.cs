/*
 * Opens and closes a popup window over a frozen game. Showing sets the time scale to 0 and starts
 * the window and background faders. Hiding starts both faders and restores the time scale one
 * second later.
 */
using DG.Tweening;

public class CT_UI_Animator_PopWindow : UI_Animator {
    public UI_ImageFader fader_bg;
    public UI_FadeAndScalle fade_scale_window;

    Sequence animatorSeq;

    private void InitAnimator() {
        if(animatorSeq != null && animatorSeq.IsActive()) {
            animatorSeq.Kill();
        }
        animatorSeq = DOTween.Sequence();
        // The sequence runs on unscaled time; otherwise the one second resume would never arrive
        // while the time scale is 0.
        animatorSeq.SetUpdate(true);
    }

    public override void ShowThis() {
        InitAnimator();
        CT_GameManager.Instance.SetTimeScale(0.0f);
        animatorSeq.InsertCallback(0.0f, () => {
            fade_scale_window.ShowThis();
        });
        animatorSeq.InsertCallback(0.0f, () => {
            fader_bg.ShowThis();
        });
    }

    public override void HideThis() {
        InitAnimator();

        animatorSeq.InsertCallback(0.0f, () => {
            fade_scale_window.HideThis();
        });

        animatorSeq.InsertCallback(0.0f, () => {
            fader_bg.HideThis();
        });

        // If ShowThis is called within that second, InitAnimator kills this sequence and drops the
        // resume, so the game stays paused.
        animatorSeq.InsertCallback(1.0f, ResumeGame);
    }

    private void ResumeGame() {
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
}
