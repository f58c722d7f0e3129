/*
 * Runs the end-of-race result sequence on unscaled time. A line and text show first; after
 * WaitToShowResultScreen seconds they give way to a background, the mission and rank panels, the
 * buttons and the race line. The manager fetches its data just before the panels appear, and the
 * back button is enabled only once they are up. Hiding disables the back button at once and hides
 * every panel at the same moment.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Animator_GameResult : UI_Animator
{
	public CT_UIM_ResultScreen result_manager;

	public UI_ScallerRect TO_Line;
	public UI_ScrollerRect TO_Text;

	public UI_CanvasFader bg_fader;
	public UI_FadeAndScalle fade_scale_missions;
	public UI_FadeAndScalle fade_scale_rank;

	public UI_ScallerRect btn_1;
	public UI_ScallerRect btn_2;
	public UI_ScallerRect btn_3;
	public UI_ScallerRect btn_4;
	public UI_ScallerRect btn_5;

	public UI_ScrollerRect race_line;

	/// <summary>
	/// With the default 2, the background fades in and the intro line and text hide at 1.8 s, data
	/// loads at 1.95 s, and the panels, buttons, analytics and back button follow at 2 s.
	/// </summary>
	public float WaitToShowResultScreen = 2;

	Sequence animatorSeq;

	void InitAnimator(){
		if (animatorSeq != null && animatorSeq.IsActive()) {
			animatorSeq.Kill ();
		}
		animatorSeq = DOTween.Sequence ();
		// Unscaled update, so the timeline still advances if the game's time scale has been set to
		// 0.
		animatorSeq.SetUpdate (true);
	}
	public override void ShowThis ()
	{
		InitAnimator ();

		// Fired synchronously, so the result music starts as soon as the show begins, not with a
		// sequence callback.
		CT_Event.PlayGameAudio (GameAudioTypes.MUSIC_RESULT);

		animatorSeq.InsertCallback (0f, () => {	TO_Line.ShowThis();});
		animatorSeq.InsertCallback (0f, () => {	TO_Text.ShowThis();});

		animatorSeq.InsertCallback (WaitToShowResultScreen - 0.2f, () => {	bg_fader.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen - 0.2f, () => {	TO_Line.HideThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen - 0.2f, () => {	TO_Text.HideThis();});

		// Placed 0.05 s before the panels so their contents are filled before they start showing.
		animatorSeq.InsertCallback (WaitToShowResultScreen - 0.05f, () => {	result_manager.GetData();});

		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	fade_scale_missions.ShowThis(null);});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	fade_scale_rank.ShowThis(null);});

		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	btn_1.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	btn_2.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	btn_4.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	btn_5.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	race_line.ShowThis();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	result_manager.ResultPushAnalytic ();});
		animatorSeq.InsertCallback (WaitToShowResultScreen, () => {	result_manager.SetBackButton (true);});

	}

	public override void HideThis ()
	{
		InitAnimator ();
		// Disabled synchronously before anything hides, so back can't be pressed during the hide
		// animation.
		result_manager.SetBackButton (false);
		animatorSeq.InsertCallback (0f, () => {	bg_fader.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	fade_scale_missions.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	fade_scale_rank.HideThis();});

		animatorSeq.InsertCallback (0f, () => {	btn_5.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	btn_4.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	btn_2.HideThis();});
		animatorSeq.InsertCallback (0f, () => {	btn_1.HideThis();});

		animatorSeq.InsertCallback (0f, () => {	race_line.HideThis();});



	}

	public override void InstantShow ()
	{
		bg_fader.InstantShow ();
		fade_scale_missions.InstantShow ();
		fade_scale_rank.InstantShow ();

		btn_1.InstantShow ();
		btn_2.InstantShow ();
		btn_4.InstantShow ();

		race_line.InstantShow ();
	}

	public override void InstantHide ()
	{
		bg_fader.InstantHide ();
		fade_scale_missions.InstantHide ();
		fade_scale_rank.InstantHide ();

		btn_1.InstantHide ();
		btn_2.InstantHide ();
		btn_4.InstantHide ();
		btn_5.InstantHide ();

		race_line.InstantHide ();
	}
}
