/*
 * Shows the in-game input layer and the fare panel. On show the input canvas starts first and the
 * fare panel follows 0.05 s later; on hide both start together after 0.1 s. The sequence runs on
 * unscaled time, so both directions play even when the time scale is 0.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Animator_GameView : UI_Animator
{
	public UI_CanvasFader canvas_fader_input;
	public UI_ScrollerRect scroller_fare;

	Sequence animatorSeq;

	void InitAnimator(){
		if (animatorSeq != null && animatorSeq.IsActive()) {
			animatorSeq.Kill ();
		}
		animatorSeq = DOTween.Sequence ();
		// Unscaled update so show and hide still run if gameplay time is stopped.
		animatorSeq.SetUpdate (true);
	}
	public override void ShowThis ()
	{
		InitAnimator ();
		animatorSeq.InsertCallback (0f, () => {	canvas_fader_input.ShowThis();});
		animatorSeq.InsertCallback (0.05f, () => {	scroller_fare.ShowThis();});

	}
	public override void HideThis ()
	{
		InitAnimator ();
		animatorSeq.InsertCallback (0.1f, () => {	scroller_fare.HideThis();});
		animatorSeq.InsertCallback (0.1f, () => {	canvas_fader_input.HideThis();});

	}
	public override void InstantShow ()
	{
		canvas_fader_input.InstantShow ();
		scroller_fare.InstantShow ();
	}

	public override void InstantHide ()
	{
		scroller_fare.InstantHide ();
		canvas_fader_input.InstantHide ();
	}
}
