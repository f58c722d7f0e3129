/*
 * Builds the gameplay scene's UI tree under one canvas and links each UI component to the objects
 * it drives, using the Wiring helpers. BuildGameUI puts the game controller, the view holder and
 * the three views on one GameUI object. Each view builder returns its animator, and the holder
 * keeps those three animators. The tutorial, pop-up, achievement pop-up and transition sit
 * directly on the canvas beside GameUI. Each builder makes its object, adds its manager and
 * animator components, then fills their fields with children made by the Wiring helpers.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The GAME_PLAY scene's UI: the game controller with its three views (game view, pause window,
/// result), the first-install tutorial, the shared pop-up, the achievement pop-up, the screen
/// transition and the hardware back key. Panels that an animator shows start hidden (inactive, at
/// their hidden position, scale or alpha), as the scene holds them.
/// </summary>
public static partial class Scene_GamePlay
{
	/// <summary>
	/// Called last from Build, after the world is built; the canvas it returns is passed on so the
	/// debug panel can be built under it.
	/// </summary>
	static GameObject BuildGameUI()
	{
		var canvas = Wiring.Canvas("Canvas");

		var gameUI = Wiring.UI("GameUI", canvas);
		// The controller and the holder share the GameUI object, and the controller is given the
		// views only through the holder reference set just below.
		var controller = gameUI.AddComponent<CT_UI_Game_Controller>();
		var holder = gameUI.AddComponent<CT_UI_GameViewHolder>();
		controller.GameViewHolder = holder;
		// The three views are children of GameUI, and the holder stores the animator each builder
		// returns, not the manager component beside it.
		holder.VIEW_GAME_VIEW = BuildGameView(gameUI);
		holder.VIEW_PAUSE_WINDOW = BuildPauseWindow(gameUI);
		holder.VIEW_GAME_RESULT = BuildResult(gameUI);

		// These panels are siblings of GameUI on the canvas, so they are not among the holder's
		// three views.
		BuildTutorial(canvas);
		BuildPopWindow(canvas);
		BuildAchievementPopup(canvas);
		BuildScreenTransition(canvas);

		// The debug keys object is made at the scene's root, outside the canvas.
		Wiring.Obj("DebugKeys").AddComponent<CT_EditorDebugKeys>();
		return canvas;
	}

	/// <summary>
	/// Timer and distance, fare, NOS with its cooldown overlay, pause, the steering zones (reached
	/// with `call PATH OnLeft_Down` and the like), the target arrow and the passenger's shout.
	/// </summary>
	static UI_Animator BuildGameView(GameObject gameUI)
	{
		var go = Wiring.UI("GameView", gameUI);
		var animator = go.AddComponent<CT_UI_Animator_GameView>();
		var view = go.AddComponent<CT_UIM_GameView>();

		// The timer, fare and pause scrollers use the same y pair, -60 and 120, and differ only in
		// x (0, -200 and 200), so the three line up in one row.
		view.scroller_timer = Wiring.Scroller("Timer", go, new Vector2(0f, -60f), new Vector2(0f, 120f));
		// Time and distance are both children of the timer scroller, so they move with it.
		view.txtTimer = Wiring.Label("Time", view.scroller_timer.gameObject, "");
		view.txtDistance = Wiring.Label("Distance", view.scroller_timer.gameObject, "");

		animator.scroller_fare = Wiring.Scroller("Fare", go, new Vector2(-200f, -60f), new Vector2(-200f, 120f));
		Wiring.Label("Title", animator.scroller_fare.gameObject, "Fare");
		view.txtTotalFare = Wiring.Label("Total", animator.scroller_fare.gameObject, "0");

		view.scaler_boost = Wiring.Scaller("Boost", go);
		view.btnNos = Wiring.Btn("BtnNos", view.scaler_boost.gameObject, "NOS");
		// The cooldown overlay is a child image of the NOS button and starts inactive.
		view.imgNosCd = Wiring.Child<Image>("Cooldown", view.btnNos.gameObject);
		view.imgNosCd.gameObject.SetActive(false);

		view.scaler_pause = Wiring.Scroller("Pause", go, new Vector2(200f, -60f), new Vector2(200f, 120f));
		view.btnPause = Wiring.Btn("BtnPause", view.scaler_pause.gameObject, "II");

		// Both steering zones are children of the one input fader, so fading it covers left and
		// right together.
		animator.canvas_fader_input = Wiring.CanvasFader("Input", go);
		Wiring.Child<Image>("Left", animator.canvas_fader_input.gameObject).gameObject.AddComponent<CT_UI_Input>();
		Wiring.Child<Image>("Right", animator.canvas_fader_input.gameObject).gameObject.AddComponent<CT_UI_Input>();

		view.ArrowPoint = Wiring.UI("Arrow", go);
		view.ArrowPoint.SetActive(false);

		var shoutGo = Wiring.UI("PassengerShout", go);
		var shout = shoutGo.AddComponent<CT_UIM_GameView_PassangerShout>();
		// The passenger panel's two positions are x 120 and x -200 on the same line.
		shout.passanger_scroller = Wiring.Scroller("Passenger", shoutGo, new Vector2(120f, 0f), new Vector2(-200f, 0f));
		shout.imgPassanger = Wiring.Child<Image>("Photo", shout.passanger_scroller.gameObject);
		shout.txtFare = Wiring.Label("Fare", shout.passanger_scroller.gameObject, "");
		// The bubble comes from Sizer, so it starts inactive with a show size of 320 by 90.
		shout.shout_sizer = Sizer("Bubble", shoutGo, new Vector2(320f, 90f));
		shout.txtPassangerShout = Wiring.Label("Shout", shout.shout_sizer.gameObject, "");
		view.psgr_shout = shout;
		return animator;
	}

	/// <summary>
	/// Music, sound and shadow toggles, Resume and Quit, and the 3-2-1 count shown when it closes.
	/// </summary>
	static UI_Animator BuildPauseWindow(GameObject gameUI)
	{
		var go = Wiring.UI("PauseWindow", gameUI);
		var animator = go.AddComponent<CT_UI_Animator_PauseWindow>();
		var pause = go.AddComponent<CT_UIM_GamePause>();
		// The animator holds the pause manager, which sits on the same object.
		animator.pause_manager = pause;

		animator.fader_bg = Wiring.ImageFader("Bg", go, 0.6f);
		animator.fade_scale_window = Wiring.FadeScale("Window", go);
		var window = animator.fade_scale_window.gameObject;
		Wiring.Label("Title", window, "PAUSED");
		pause.btnToggle_music = Toggle("Music", window);
		pause.btnToggle_sfx = Toggle("Sound", window);
		pause.btnToggle_shadow = Toggle("Shadow", window);
		// Toggle puts each button under a row named after the setting, so the button's parent is
		// the whole shadow row.
		pause._settingShadow = pause.btnToggle_shadow.transform.parent.gameObject;
		pause.btnResumeGame = Wiring.Btn("BtnResume", window, "Resume");
		pause.btnQuitGame = Wiring.Btn("BtnQuit", window, "Quit");

		// The countdown is placed on the pause window object itself, not inside the fade-scale
		// window panel, and starts inactive.
		animator.txtCountDown = Wiring.Label("CountDown", go, "");
		animator.txtCountDown.gameObject.SetActive(false);
		return animator;
	}

	/// <summary>A settings row: its title and a toggle button whose first child shows On or Off.</summary>
	static UI_Btn_Toggle Toggle(string name, GameObject window)
	{
		var row = Wiring.UI(name, window);
		Wiring.Label("Title", row, name);
		var button = Wiring.Btn("Toggle", row);
		// The State label is added directly under the toggle button.
		Wiring.Label("State", button.gameObject, "");
		// The toggle component goes on the button object, so its transform's parent is the row
		// that Toggle made.
		return button.gameObject.AddComponent<UI_Btn_Toggle>();
	}

	/// <summary>
	/// The "time out" line and text, then the round's stats, the screenshot, Home, Retry, the
	/// share buttons and Double Rewards. The result screen stays enabled so it hears how the round
	/// ended.
	/// </summary>
	static UI_Animator BuildResult(GameObject gameUI)
	{
		var go = Wiring.UI("Result", gameUI);
		var animator = go.AddComponent<CT_UI_Animator_GameResult>();
		var result = go.AddComponent<CT_UIM_ResultScreen>();
		animator.result_manager = result;

		animator.TO_Line = Wiring.Scaller("TimeOutLine", go);
		// The time-out text scroller has the two positions zero and x -900.
		animator.TO_Text = Wiring.Scroller("TimeOutText", go, Vector2.zero, new Vector2(-900f, 0f));
		Wiring.Label("Text", animator.TO_Text.gameObject, "TIME OUT");
		animator.bg_fader = Wiring.CanvasFader("Bg", go);

		animator.fade_scale_missions = Wiring.FadeScale("Missions", go);
		var missions = animator.fade_scale_missions.gameObject;
		// Each of the five stats is a row built by Stat under the missions panel.
		result.stat_psgr = Stat("Passengers", missions);
		result.stat_cash = Stat("Cash", missions);
		result.stat_gold = Stat("Gold", missions);
		result.stat_ks = Stat("KadoPoint", missions);
		result.stat_rep = Stat("Reputation", missions);

		animator.fade_scale_rank = Wiring.FadeScale("Rank", go);
		result.img_ss = Wiring.Child<Image>("ScreenShot", animator.fade_scale_rank.gameObject);

		animator.btn_1 = Wiring.Scaller("HomeButton", go);
		result.btnHome = Wiring.Btn("BtnHome", animator.btn_1.gameObject, "Home");
		animator.btn_2 = Wiring.Scaller("RetryButton", go);
		result.btnRetry = Wiring.Btn("BtnRetry", animator.btn_2.gameObject, "Retry");
		// The three share buttons share one scaler, so they animate as a group.
		animator.btn_4 = Wiring.Scaller("ShareButtons", go);
		result.btnShareFB = Wiring.Btn("BtnShareFB", animator.btn_4.gameObject, "Facebook");
		result.btnShareTw = Wiring.Btn("BtnShareTw", animator.btn_4.gameObject, "Twitter");
		result.btnShareIG = Wiring.Btn("BtnShareIG", animator.btn_4.gameObject, "Instagram");
		animator.btn_5 = Wiring.Scaller("DoubleButton", go);
		result.btnDoubleCash = Wiring.Btn("BtnDoubleCash", animator.btn_5.gameObject, "Double Rewards");

		// The race line scroller has the two positions zero and y -400.
		animator.race_line = Wiring.Scroller("RaceLine", go, Vector2.zero, new Vector2(0f, -400f));
		return animator;
	}

	static CT_UIM_ResultStatItem Stat(string name, GameObject parent)
	{
		// The stat's name label, value label and bar image are all children of its row object.
		var stat = Wiring.UI(name, parent).AddComponent<CT_UIM_ResultStatItem>();
		stat.txtStatName = Wiring.Label("Name", stat.gameObject, "");
		stat.txtStatValue = Wiring.Label("Value", stat.gameObject, "");
		stat.imgStatValue = Wiring.Child<Image>("Bar", stat.gameObject);
		return stat;
	}

	/// <summary>
	/// Step 01 of the tutorial, for a new player's first round: its pages, Next, and the steering
	/// hint shown with the second page.
	/// </summary>
	static void BuildTutorial(GameObject canvas)
	{
		var go = Wiring.UI("Tutorial", canvas);
		var tutorial = go.AddComponent<CT_Tutorial>();
		tutorial.bg_fader = Wiring.CanvasFader("Bg", go);
		tutorial.dialog_fader = Wiring.CanvasFader("Dialog", go);
		var dialog = tutorial.dialog_fader.gameObject;
		tutorial.tut_dialog = dialog.AddComponent<CT_TutorialMsg>();
		tutorial.tut_dialog.txtMsg = Wiring.Label("Message", dialog, "");
		// The dialog's animation time is set to 0.2.
		tutorial.tut_dialog.animTime = 0.2f;

		var stepGo = Wiring.UI("Step_01", go);
		var step = stepGo.AddComponent<CT_Tutorial_Step_01>();
		// Next sits on the dialog, not on the step object, and starts inactive.
		step.btnNextTutorialStep = Wiring.Btn("BtnNext", dialog, "Next");
		step.btnNextTutorialStep.gameObject.SetActive(false);
		step.DialogMessages = new[]
		{
			"Welcome, driver! Your taxi drives itself.",
			"Hold the left or right side of the screen to steer.",
			"Pick up passengers at the marker and drop them off before time runs out. Tap NOS for a burst of speed!"
		};
		// Index 1 is the second message, the steering page, which matches the steering hint
		// described above.
		step.targetIndexToShowButtons = 1;

		// The button's fader sits on it and fades its hint.
		var drive = Wiring.UI("DriveButton", stepGo);
		step.tutview_driveBtn = drive.AddComponent<CT_TutorialButton>();
		// The fader sits on the drive button, but the CanvasGroup it fades is on the hint child,
		// which starts at alpha 0.
		var fader = drive.AddComponent<UI_CanvasFader>();
		var hint = Wiring.UI("Hint", drive);
		fader.canvasToFade = hint.AddComponent<CanvasGroup>();
		fader.canvasToFade.alpha = 0f;
		step.tutview_driveBtn.btnTutorial = Wiring.Btn("BtnSteer", hint, "Hold to steer");
		// The hint is also made inactive, not only transparent.
		hint.SetActive(false);

		tutorial.step_01 = step;
	}

	static void BuildPopWindow(GameObject canvas)
	{
		var go = Wiring.UI("PopWindow", canvas);
		var pop = go.AddComponent<CT_UIM_PopWindow>();
		var animator = go.AddComponent<CT_UI_Animator_PopWindow>();
		pop.dialog_animator = animator;
		animator.fader_bg = Wiring.ImageFader("Bg", go, 0.6f);
		animator.fade_scale_window = Wiring.FadeScale("Window", go);
		var window = animator.fade_scale_window.gameObject;
		pop.txt_dialog = Wiring.Label("Message", window, "");
		pop.btnYes = Wiring.Btn("BtnYes", window, "Yes");
		// The caption Text is found by the child name "Text" under each button, so this depends on
		// Btn making a child with that name.
		pop.txt_btn_yes = pop.btnYes.transform.Find("Text").GetComponent<Text>();
		pop.btnNo = Wiring.Btn("BtnNo", window, "No");
		pop.txt_btn_no = pop.btnNo.transform.Find("Text").GetComponent<Text>();
	}

	static void BuildAchievementPopup(GameObject canvas)
	{
		var go = Wiring.UI("AchievementPopup", canvas);
		var popup = go.AddComponent<CT_UI_Pop_Achievement>();
		popup.scaller_achievement = Wiring.FadeScale("Panel", go);
		popup.txtDialog = Wiring.Label("Message", popup.scaller_achievement.gameObject, "");
	}

	static void BuildScreenTransition(GameObject canvas)
	{
		var go = Wiring.UI("ScreenTransition", canvas);
		var transition = go.AddComponent<CT_UI_ScreenTransition>();
		// The transition's logo is a canvas fader holding a text label.
		transition.obritiaLogo = Wiring.CanvasFader("Logo", go);
		Wiring.Label("Text", transition.obritiaLogo.gameObject, "FENTAZA");
	}

	// ---- hidden panels ---------------------------------------------------------------------

	static UI_RectSizer Sizer(string name, GameObject parent, Vector2 showSize)
	{
		var go = Wiring.UI(name, parent);
		var sizer = go.AddComponent<UI_RectSizer>();
		// The cast to RectTransform depends on Wiring.UI giving the object a RectTransform; the
		// sizer resizes its own object.
		sizer.rect_to_scroll = (RectTransform)go.transform;
		sizer.showSize = showSize;
		// Like the other panels that an animator shows, it starts inactive.
		go.SetActive(false);
		return sizer;
	}
}
