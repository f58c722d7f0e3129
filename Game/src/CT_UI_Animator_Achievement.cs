/*
 * Plays the achievement screen's show and hide animations on one DOTween sequence that each call
 * rebuilds. Showing snaps the list halfway down and glides it to the top, asks the manager to fill
 * the list, then shows the window 0.1 s later. Hiding only starts the window's hide.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Animator_Achievement : UI_Animator
{
	public CT_UIM_Achievement achievementManager;

	public UI_CanvasFader scale_window;
	public UI_ScrollerRect line_title;
	public UI_ScrollerRect line_tabs;
	public UnityEngine.UI.ScrollRect list_scroller;


	Sequence animatorSeq;

	/// <summary>
	/// Normalized scroll positions, where 1 is the top of a vertical ScrollRect; Start sets the 0.5
	/// to 1.0 range.
	/// </summary>
	private float current_scroll,scroll_start,scroll_end;

	void Start(){
		scroll_start = 0.5f;
		scroll_end = 1.0f;
	}

	/// <summary>
	/// Killing a live sequence first stops callbacks still pending from an earlier show or hide
	/// from firing after the new ones.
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

		ScrollTween ();
		achievementManager.OnList ();
		animatorSeq.InsertCallback (0.1f, () => {	scale_window.ShowThis();});
	}

	void ScrollTween(){
		// Inertia stays off while the tween drives the position, so leftover drag velocity doesn't
		// fight it; OnComplete turns it back on.
		list_scroller.inertia = false;
		current_scroll = scroll_start;
		list_scroller.verticalNormalizedPosition = current_scroll;

		// Runs on unscaled time, so it still plays when the time scale is 0. Over 0.5 s it moves
		// current_scroll from 0.5 to 1.0 and copies it to the scroller every frame.
		DOTween.To(() => current_scroll, x => current_scroll = x, scroll_end,0.5f).SetEase(Ease.OutSine).SetUpdate (true).OnUpdate (() => {
			list_scroller.verticalNormalizedPosition = current_scroll;
		}).OnComplete (()=> {
			list_scroller.inertia = true;
		});
	}

	public override void HideThis ()
	{
		InitAnimator ();

		animatorSeq.InsertCallback (0f, () => {	scale_window.HideThis();});
	}


	public override void InstantShow ()
	{
		scale_window.InstantShow ();
		line_title.InstantShow ();
		line_tabs.InstantShow ();
	}

	public override void InstantHide ()
	{
		scale_window.InstantHide ();
		line_title.InstantHide ();
		line_tabs.InstantHide ();
	}
}
