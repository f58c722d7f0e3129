/*
 * Animates the in-app purchase shop. Show starts the main and map faders and sets up the manager's
 * view and items. Hide hides the items at once and fades both canvases after 0.1 s.
 */
using DG.Tweening;
using UnityEngine;

public class CT_UI_Animator_IAP_Shop : UI_Animator
{
    public UI_CanvasFader canvas_fader;
    public UI_CanvasFader map_fader;

    public CT_UIM_IAP_Shop IapManager;

	Sequence animatorSeq;

	/// <summary>
	/// Kills the previous sequence so a hide started mid-show cancels the show's pending fader
	/// callbacks.
	/// </summary>
	void InitAnimator(){
		if (animatorSeq != null && animatorSeq.IsActive()) {
			animatorSeq.Kill ();
		}
		animatorSeq = DOTween.Sequence ();
	}
	public override void ShowThis ()
	{
		InitAnimator ();
		animatorSeq.InsertCallback (0f, () => {	canvas_fader.ShowThis();});
        animatorSeq.InsertCallback (0f, () => {	map_fader.ShowThis();});
        // These calls run synchronously, so the view and items are set up before the fader
        // callbacks fire on a later tween update.
        IapManager.InitView();
        IapManager.ShowAllItem();
    }

    public override void HideThis ()
    {
		InitAnimator ();
        // Items start hiding immediately, while the faders wait 0.1 s, so the items leave before
        // the canvases fade.
        IapManager.HideAllItem();
		animatorSeq.InsertCallback (0.1f, () => {	canvas_fader.HideThis();});
        animatorSeq.InsertCallback (0.1f, () => {	map_fader.HideThis();});
    }

	public override void InstantShow ()
	{
		canvas_fader.InstantShow ();
        map_fader.InstantShow();
    }

	public override void InstantHide ()
	{
		canvas_fader.InstantHide ();
        map_fader.InstantHide();
    }
}
