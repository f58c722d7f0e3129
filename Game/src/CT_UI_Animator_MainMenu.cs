/*
 * Animates the main menu buttons and panels and reacts to two global events while the menu is
 * enabled. Show refreshes the app duration, builds the current car's mesh and brings elements in
 * with staggered delays; the online-services panel and free-cash button show only when their
 * conditions hold. When the show sequence completes, it can start the first tutorial. Hide takes
 * elements out with their own stagger.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.SceneManagement;


public class CT_UI_Animator_MainMenu : UI_Animator
{
	public UI_ScrollerRect footer_line;

	public UI_ScallerRect btn_play;

    public UI_ScrollerRect scroll_ks;
    public UI_ScrollerRect scroll_shop_car;
    public UI_ScrollerRect scroll_shop_iap;
    public UI_ScrollerRect scroll_achv;
    public UI_ScrollerRect scroll_settings;
    /// <summary>
    /// scroll_gpgs always animates with the menu, while scroll_gpga follows the authentication
    /// state.
    /// </summary>
    public UI_ScrollerRect scroll_gpgs,scroll_gpga;
    public UI_ScrollerRect scroll_freecash;

    Sequence animatorSeq;
    
	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keeps the handlers registered only while the
	/// menu object is active.
	/// </summary>
	private void OnEnable(){
		CT_Event.OnConnectGPGSE += UpdateViewGPGS;
        CT_Event.OnClaimFreeCashE += CT_Event_OnClaimFreeCashE;
	}
	private void OnDisable(){
		CT_Event.OnConnectGPGSE -= UpdateViewGPGS;
        CT_Event.OnClaimFreeCashE -= CT_Event_OnClaimFreeCashE;
    }

    /// <summary>
    /// Claiming free cash hides its button with the normal animation.
    /// </summary>
    private void CT_Event_OnClaimFreeCashE()
    {
        scroll_freecash.HideThis();
    }

    /// <summary>
    /// Runs on every connection event and switches scroll_gpga at once, with no tween, to match the
    /// current authentication state.
    /// </summary>
    void UpdateViewGPGS(){
		if (GPGManager.Instance.Authenticated) {
			scroll_gpga.InstantShow ();
		} else {
			scroll_gpga.InstantHide ();
		}
	}

	void InitAnimator(){
		if (animatorSeq != null && animatorSeq.IsActive()) {
			animatorSeq.Kill ();
		}
		animatorSeq = DOTween.Sequence ();
	}
    public override void ShowThis()
    {
		InitAnimator ();

        CT_GameManager.Instance.UpdateAppsDuration();
        // Stagger on show: footer and scroll_ks at 0 s, car shop at 0.05 s, car mesh, play,
        // settings, gpgs, gpga and IAP at 0.1 s, achievements and free cash at 0.15 s.
        animatorSeq.InsertCallback(0f, () => { footer_line.ShowThis(); });
        animatorSeq.InsertCallback(0.1f, () => { 
            CT_Event.GenerateCarMesh(CT_GameManager.Instance.GetCurrentCarData);
        });
        animatorSeq.InsertCallback(0.1f, () => { 
            btn_play.ShowThis(); 
        });
        animatorSeq.InsertCallback(0.1f, () => { scroll_settings.ShowThis(); });
        animatorSeq.InsertCallback(0.1f, () => { scroll_gpgs.ShowThis(); });

        // Checked when the sequence is built, not when the callback fires, so a login after
        // ShowThis is handled by UpdateViewGPGS instead.
        if (GPGManager.Instance.Authenticated) animatorSeq.InsertCallback(0.1f, () => { scroll_gpga.ShowThis(); });

		animatorSeq.InsertCallback (0f, () => {	scroll_ks.ShowThis();});
        animatorSeq.InsertCallback(0.05f, () => { scroll_shop_car.ShowThis(); });
        animatorSeq.InsertCallback(0.1f, () => { scroll_shop_iap.ShowThis(); });
        animatorSeq.InsertCallback(0.15f, () => { scroll_achv.ShowThis(); });
		// Also checked once at build time; without free cash, the button is left as it was.
		if(CT_GameManager.Instance.PlayerProgress.isHaveFreeCash)
        animatorSeq.InsertCallback(0.15f, () => { scroll_freecash.ShowThis(); });

		// With no further inserts, this fires when the last callback at 0.15 s has run.
		animatorSeq.OnComplete (OnCompleteShowMainMenu);
    }

    /// <summary>
    /// Starts the tutorial only if the saved progress is still at its first state.
    /// </summary>
    void OnCompleteShowMainMenu()
    {
		if (CT_GameManager.Instance.PlayerProgress.Game_State == GAME_PROGRESS_STATE.FIRST_KADOSAKU)
        {
            CT_Event.FireTutorial(GAME_PROGRESS_STATE.FIRST_KADOSAKU);
        }
    }

    public override void HideThis ()
		{
		InitAnimator ();

		// Stagger on hide: play, settings, gpgs, gpga and achievements at 0 s, IAP at 0.05 s,
		// footer and car shop at 0.1 s, free cash and scroll_ks at 0.15 s.
		animatorSeq.InsertCallback (0.1f, () => {	footer_line.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	btn_play.HideThis();});
        animatorSeq.InsertCallback(0f, () => { scroll_settings.HideThis(); });
		animatorSeq.InsertCallback(0f, () => { scroll_gpgs.HideThis(); });
		animatorSeq.InsertCallback(0f, () => { scroll_gpga.HideThis(); });
        animatorSeq.InsertCallback(0.15f, () => { scroll_freecash.HideThis(); });
        animatorSeq.InsertCallback (0.15f, () => {	scroll_ks.HideThis();});
        animatorSeq.InsertCallback(0.1f, () => { scroll_shop_car.HideThis(); });
        animatorSeq.InsertCallback(0.05f, () => { scroll_shop_iap.HideThis(); });
        animatorSeq.InsertCallback(0f, () => { scroll_achv.HideThis(); });
    }

	/// <summary>
	/// Shows every element, including scroll_gpga and scroll_freecash, without checking
	/// authentication or free cash.
	/// </summary>
	public override void InstantShow ()
		{
		footer_line.InstantShow ();
		btn_play.InstantShow ();
		scroll_ks.InstantShow ();
        scroll_shop_car.InstantShow();
        scroll_shop_iap.InstantShow();
        scroll_achv.InstantShow();
        scroll_settings.InstantShow();
        scroll_gpgs.InstantShow();
        scroll_gpga.InstantShow();
        scroll_freecash.InstantShow();
		}

	public override void InstantHide ()
		{
		footer_line.InstantHide ();
		btn_play.InstantHide ();
		scroll_ks.InstantHide ();
        scroll_shop_car.InstantHide();
        scroll_shop_iap.InstantHide();
        scroll_achv.InstantHide();
        scroll_settings.InstantHide();
        scroll_gpgs.InstantHide();
        scroll_gpga.InstantHide();
        scroll_freecash.InstantHide();
    }
}
