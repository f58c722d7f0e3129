/*
 * Animates the map selection screen in and out with DOTween. Each show or hide first kills any
 * running sequence, then schedules the three faders at one shared time. Showing sets up the map
 * manager's view and items immediately. Hiding removes the items immediately and starts the faders
 * 0.1 seconds later. The instant variants skip the sequence.
 */
using DG.Tweening;

public class CT_UI_Animator_MapSelection : UI_Animator {
    public UI_CanvasFader canvas_fader;
    public UI_CanvasFader map_fader;
    public UI_ScrollerRect scroll_detail;

    public CT_UIM_MapSelection MapSelectionManager;
    Sequence animatorSeq;

    /// <summary>
    /// Killing the old sequence stops a pending show callback from firing after a hide, and the
    /// reverse.
    /// </summary>
    private void InitAnimator() {
        if(animatorSeq != null && animatorSeq.IsActive()) {
            animatorSeq.Kill();
        }
        animatorSeq = DOTween.Sequence();        
    }

    public override void ShowThis() {
        InitAnimator();
        animatorSeq.InsertCallback(0.0f, () => {
            canvas_fader.ShowThis();
        });

        animatorSeq.InsertCallback(0.0f, () => {
            map_fader.ShowThis();
        });

        animatorSeq.InsertCallback(0.0f, () => {
            scroll_detail.ShowThis();
        });

        //Data Setter
        MapSelectionManager.InitView();
        // These calls run immediately rather than inside the sequence, so the data is in place
        // before the faders' callbacks fire.
        MapSelectionManager.ShowAllItem();
    }

    public override void HideThis() {
        InitAnimator();

        MapSelectionManager.HideAllItem();

        animatorSeq.InsertCallback(0.1f, () => {
            canvas_fader.HideThis();
        });

        animatorSeq.InsertCallback(0.1f, () => {
            map_fader.HideThis();
        });

        animatorSeq.InsertCallback(0.1f, () => {
            scroll_detail.HideThis();
        });
    }

    public override void InstantShow() {
        canvas_fader.InstantShow();
        map_fader.InstantShow();
        scroll_detail.InstantShow();
    }

    public override void InstantHide() {
        canvas_fader.InstantHide();
        map_fader.InstantHide();
        scroll_detail.InstantHide();
    }
}
