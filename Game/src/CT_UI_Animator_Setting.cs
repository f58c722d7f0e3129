using DG.Tweening;

public class CT_UI_Animator_Setting : UI_Animator
{
    public CT_UIM_Settings settingWindow;
    public UI_ScrollerRect line_title;
    public UI_ScrollerRect line_tabs;

    Sequence animatorSeq;

    private void InitAnimator()
    {
        if (animatorSeq != null && animatorSeq.IsActive())
        {
            animatorSeq.Kill();
        }
        // Each call gets a fresh sequence, and the previous one is killed first so its callbacks
        // cannot overlap the new ones.
        animatorSeq = DOTween.Sequence();
    }

    public override void ShowThis()
    {
        InitAnimator();
        settingWindow.OnTab_General();

        animatorSeq.InsertCallback(0.0f, () =>
        {
            line_title.ShowThis();
        });
            
        animatorSeq.InsertCallback(0.0f, () =>
        {
            line_tabs.ShowThis();
        });    
    }

    public override void HideThis()
    {
        InitAnimator();
        settingWindow.CloseAllWindow();        
        
        animatorSeq.InsertCallback(0.1f, () =>
        {
            line_title.HideThis();
        });
            
        animatorSeq.InsertCallback(0.1f, () =>
        {
            line_tabs.HideThis();
        });
    }

    public override void InstantShow()
    {
        line_title.InstantShow();
        line_tabs.InstantShow();
    }

    public override void InstantHide()
    {
        line_title.InstantHide();
        line_tabs.InstantHide();
    }
}
