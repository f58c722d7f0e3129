/*
 * Toggles a debug settings window from one button and pauses the game while it is open. Opening
 * loads the debug data, starts the window, background and header animations, and sets the time
 * scale to 0. Closing saves the data, reverses the animations and sets the time scale back to 1.
 * isWindowShowed records which state the toggle is in.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class CT_UI_Animator_DebugSetting : UI_Animator
{

    /// <summary>
    /// Decides whether the button opens or closes; the instant and animated methods all keep it in
    /// step.
    /// </summary>
    public bool isWindowShowed;

    public CT_DebugManager debug_manager;
    public Button btnDebugView;
    
    public UI_ImageFader bg_fader;
    public UI_FadeAndScalle windowAnimator;
    public UI_ScrollerRect line_title;
    public UI_ScrollerRect line_tabs;

    void Start()
    {
        isWindowShowed = false;
        // Registered once in Start, so the toggle only works after this component has started.
        btnDebugView.onClick.AddListener(OnButtonDebug);
    }


    void OnButtonDebug()
    {
        if (isWindowShowed == true)
        {
            this.HideThis();
        }
        else { 
            this.ShowThis();
        }
    }

    public override void ShowThis()
    {
        // Loaded before the window shows, so its controls open with the stored values.
        debug_manager.LoadDebugData();

        windowAnimator.ShowThis(null);
        bg_fader.ShowThis(0);
        line_title.ShowThis();
        line_tabs.ShowThis();

        isWindowShowed = true;
        // Freezes scaled game time; HideThis is the only shown place that restores it to 1.
        CT_GameManager.Instance.SetTimeScale(0.0f);

    }
    public override void HideThis()
    {
        debug_manager.SaveDebugData();
        
        windowAnimator.HideThis();
        bg_fader.HideThis();
        line_title.HideThis();
        line_tabs.HideThis();

        isWindowShowed = false;
        CT_GameManager.Instance.SetTimeScale(1.0f);
    }

    /// <summary>
    /// The instant variants change visibility and the flag only; they neither load nor save data
    /// and leave the time scale alone.
    /// </summary>
    public override void InstantShow()
    {
        windowAnimator.InstantShow();
        bg_fader.InstantShow();
        line_title.InstantShow();
        line_tabs.InstantShow();

        isWindowShowed = true;
    }
    public override void InstantHide()
    {
        windowAnimator.InstantHide();
        bg_fader.InstantHide();
        line_title.InstantHide();
        line_tabs.InstantHide();

        isWindowShowed = false;
    }

}
