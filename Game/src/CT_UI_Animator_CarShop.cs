/*
 * Drives the car shop's panels. Show builds the car list, then starts the list, footer and status
 * panels together and scrolls to the current car once the sequence completes. Hide sends the
 * manager back to the main menu at once and hides the same three panels.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Animator_CarShop : UI_Animator
{
	public UI_CanvasFader car_list;
	public UI_ScrollerRect line_footer;
	public UI_ScrollerRect status_window;
	public CT_UIM_CarShop shopManager;

	Sequence animatorSeq;

	/// <summary>
	/// Replaces any still-running sequence so its pending callbacks are dropped.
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

		// Runs synchronously, before any panel callback, so the list has its entries when it
		// starts to show.
		shopManager.InitList ();

		animatorSeq.InsertCallback (0f, () => {	car_list.ShowThis();});
		animatorSeq.InsertCallback (0f, () => {	line_footer.ShowThis();});
		animatorSeq.InsertCallback (0f, () => {	status_window.ShowThis();});

		// Every callback sits at time 0, so the sequence completes right after they run and the
		// scroll happens as the panels begin to appear.
		animatorSeq.OnComplete (() => {
			shopManager.ScrollToCurrentCar ();
		});

	}
	public override void HideThis ()
	{
		InitAnimator ();

		// Called immediately, not through the sequence, so it runs even if the hide sequence is
		// replaced before it plays.
		shopManager.BackToMainMenu ();

		animatorSeq.InsertCallback (0f, () => {	car_list.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	line_footer.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	status_window.HideThis();});

	}
	public override void InstantShow ()
	{
		car_list.InstantShow ();
		line_footer.InstantShow ();
		status_window.InstantShow ();
	}

	public override void InstantHide ()
	{
		car_list.InstantHide ();
		line_footer.InstantHide ();
		status_window.InstantHide ();
	}
}
