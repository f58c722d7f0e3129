/*
 * Shows and hides the player profile scroller through a DOTween sequence, and refreshes the driver
 * license view before showing. Each call kills the running sequence first, so an earlier show or
 * hide cannot fire after a later one.
 */
using DG.Tweening;


public class CT_UI_Animator_PlayerProfile : UI_Animator {
    public UI_ScrollerRect profile_scroll;

    public CT_UIM_DriverLicense DriverLicenseManager;
    Sequence animatorSeq;

    private void InitAnimator() {
        if(animatorSeq != null && animatorSeq.IsActive()) {
            animatorSeq.Kill();
        }
        animatorSeq = DOTween.Sequence();
    }

    public override void ShowThis() {
        InitAnimator();
        // The view is updated immediately, before the scroller's show callback runs.
        DriverLicenseManager.UpdateView();
        animatorSeq.InsertCallback(0.0f, () => {
            profile_scroll.ShowThis();
        });
    }

    public override void HideThis() {
        InitAnimator();

        animatorSeq.InsertCallback(0.0f, () => {
            profile_scroll.HideThis();
        });
    }

    public override void InstantShow() {
        profile_scroll.InstantShow();
    }

    public override void InstantHide() {
        profile_scroll.InstantHide();
    }
}
