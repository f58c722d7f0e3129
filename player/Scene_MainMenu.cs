using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The MAIN_MENU scene: the 3D layer with the car on show, and one canvas holding the controller
/// (CT_UI_Controller with its button and view holders), the status bar (profile), the news line,
/// the back button, the main menu and its six views, the pop-ups, the rewards tutorial and the
/// screen transition. Views and their panels start hidden (inactive, at their hide pose) as the
/// animators leave them; the controller shows the main menu in its Start.
/// </summary>
public static partial class Scene_MainMenu
{
	public static void Build()
	{
		Wiring.MainCamera();
		Wiring.DirectionalLight();
		Scene_GamePlay.RegisterCarModels();
		RegisterStorePrices();

		var layer3D = Wiring.Obj("Layer3D");
		var background = Wiring.Obj("Background", layer3D);
		var paralax = Wiring.Obj("MapParalax", background);
		var car3D = Wiring.Obj("Car3D", layer3D);
		car3D.transform.localPosition = new Vector3(2f, -1f, 8f);
		var meshGenerator = car3D.AddComponent<CT_UIM_CarMeshGenerator>();
		meshGenerator.isUIMode = true;
		meshGenerator.car_mat = new Material { name = "Car" };
		meshGenerator.mat_achilles_1 = new Material { name = "Achilles_1" };
		meshGenerator.mat_achilles_2 = new Material { name = "Achilles_2" };
		meshGenerator.mat_achilles_3 = new Material { name = "Achilles_3" };
		meshGenerator.mat_achilles_4 = new Material { name = "Achilles_4" };
		meshGenerator.mat_achilles_wheel = new Material { name = "Achilles_Wheel" };

		var canvas = Wiring.Canvas("Canvas");

		var controllerGo = Wiring.UI("UIController", canvas);
		var controller = controllerGo.AddComponent<CT_UI_Controller>();
		var buttons = controllerGo.AddComponent<CT_UI_ButtonHolder>();
		var views = controllerGo.AddComponent<CT_UI_ViewHolder>();
		controller.GameButtonHolder = buttons;
		controller.GameViewHolder = views;
		controller.LayerView_BG = background;
		controller.LayerView_Car3D = car3D.transform;
		controller.BgMapParalax = paralax.transform;

		controller.View_Profile = BuildProfile(canvas, buttons);
		controller.View_NewsLine = BuildNewsLine(canvas);

		var backGo = Wiring.UI("BackButton", canvas);
		buttons.btnBack = Wiring.Btn("btnBack", backGo, "Back");
		controller.back_btn_scroller = Wiring.Scroller(backGo, buttons.btnBack.gameObject, Vector2.zero, new Vector2(-200f, 0f));

		views.VIEW_MAIN_MENU = BuildMainMenu(canvas, buttons);
		views.VIEW_CAR_SHOP = BuildCarShop(canvas);
		views.VIEW_IAP_SHOP = BuildShop(canvas);
		views.VIEW_ACHIEVEMENT = BuildAchievements(canvas);
		views.VIEW_SETTING = BuildSettings(canvas);
		views.VIEW_MAP_SELECTION = BuildMapSelection(canvas, buttons);
		views.VIEW_KADO_SAKU = BuildRewards(canvas);

		BuildPopWindow(canvas);
		BuildPopAchievement(canvas);
		BuildTutorial(canvas);
		BuildScreenTransition(canvas);

		var keys = Wiring.Obj("DebugKeys");
		keys.AddComponent<CT_EditorDebugKeys>();
	}

	/// <summary>
	/// The store's local price texts for the real-money items (what the billing service would
	/// fetch from the store), registered once per program run.
	/// </summary>
	static void RegisterStorePrices()
	{
		var items = Newtonsoft.Json.JsonConvert.DeserializeObject<System.Collections.Generic.List<DH_IAP_Data>>(Wiring.Data("IAP_Data.json").text);
		foreach (var item in items)
			if (item.GetPriceCurrency == CURRENCY.IAP && IAPManager.Instance.IAPLocalPrice(item.Unibill_ID) == "")
				IAPManager.RegisterLocalPrice(item.Unibill_ID, "$" + item.Price.ToString("F2", System.Globalization.CultureInfo.InvariantCulture));
	}

	// ---- status bar, news line -----------------------------------------------------------

	/// <summary>
	/// The status bar: cash and gold (each a button to the shop), reputation and the rewards points
	/// (a button that signs in to the rewards platform and opens its rewards page).
	/// </summary>
	static UI_Animator BuildProfile(GameObject canvas, CT_UI_ButtonHolder buttons)
	{
		var profileGo = Wiring.UI("Profile", canvas);
		var profile = profileGo.AddComponent<CT_UI_Animator_PlayerProfile>();
		var license = profileGo.AddComponent<CT_UIM_DriverLicense>();
		profile.DriverLicenseManager = license;

		var bar = Wiring.UI("StatusBar", profileGo);
		license.btnStatusCash = Wiring.Btn("btnStatusCash", bar);
		license.txtCash = Wiring.Label("txtCash", license.btnStatusCash.gameObject, "0");
		license.btnStatusGold = Wiring.Btn("btnStatusGold", bar);
		license.txtGold = Wiring.Label("txtGold", license.btnStatusGold.gameObject, "0");
		var rep = Wiring.UI("Reputation", bar);
		license.txtRep = Wiring.Label("txtRep", rep, "0");
		license.btnStatusKado = Wiring.Btn("btnStatusKado", bar);
		license.txtKadoPoint = Wiring.Label("txtKadoPoint", license.btnStatusKado.gameObject, "Login");
		buttons.stats_kadosaku = license.btnStatusKado;

		profile.profile_scroll = Wiring.Scroller(profileGo, bar, Vector2.zero, new Vector2(0f, 120f));
		return profile;
	}

	/// <summary>
	/// The news ticker: four slots 300 apart sliding left one slot every 4 s; shown and hidden as
	/// one object, so its tweens pause while it is hidden.
	/// </summary>
	static UI_Animator BuildNewsLine(GameObject canvas)
	{
		var newsGo = Wiring.UI("NewsLine", canvas);
		var view = newsGo.AddComponent<Test_UI_Animator>();
		var ticker = Wiring.UI("Ticker", newsGo);
		view.view = ticker;

		var news = ticker.AddComponent<CT_UIM_NewsLine>();
		news.animTime = 4f;
		news.moveOffset = 300f;
		news.objList = new RectTransform[4];
		for (int i = 0; i < news.objList.Length; i++)
		{
			var itemGo = Wiring.UI("News_" + i, ticker);
			var item = itemGo.AddComponent<CT_UIM_NewsLine_Item>();
			item.txtNews = Wiring.Label("txtNews", itemGo, "");
			var rect = (RectTransform)itemGo.transform;
			rect.anchoredPosition = new Vector2(i * news.moveOffset, 0f);
			news.objList[i] = rect;
		}
		return view;
	}

	// ---- main menu -------------------------------------------------------------------------

	/// <summary>
	/// The menu's buttons, each sliding in with its own scroller, the play button scaling in, and
	/// the footer, which holds the badges' checker so they are checked each time the menu shows.
	/// </summary>
	static UI_Animator BuildMainMenu(GameObject canvas, CT_UI_ButtonHolder buttons)
	{
		var menuGo = Wiring.UI("MainMenu", canvas);
		var menu = menuGo.AddComponent<CT_UI_Animator_MainMenu>();

		var footer = Wiring.UI("Footer", menuGo);
		Wiring.Label("Text", footer, "Taxi");
		var notifications = footer.AddComponent<CT_UIM_MenuNotification>();
		menu.footer_line = Wiring.Scroller(footer, footer, Vector2.zero, new Vector2(0f, -120f));

		buttons.btnKadosaku = Wiring.Btn("btnKadosaku", menuGo, "Rewards");
		notifications.notif_kadosaku = Badge("notif_kadosaku", buttons.btnKadosaku);
		menu.scroll_ks = Wiring.Scroller(buttons.btnKadosaku.gameObject, buttons.btnKadosaku.gameObject, new Vector2(-500f, 200f), new Vector2(-900f, 200f));

		buttons.btnShop_Car = Wiring.Btn("btnShop_Car", menuGo, "Vehicles");
		notifications.notif_carshop = Badge("notif_carshop", buttons.btnShop_Car);
		menu.scroll_shop_car = Wiring.Scroller(buttons.btnShop_Car.gameObject, buttons.btnShop_Car.gameObject, new Vector2(-500f, 100f), new Vector2(-900f, 100f));

		buttons.btnShop_IAP = Wiring.Btn("btnShop_IAP", menuGo, "Shop");
		notifications.notif_iap = Badge("notif_iap", buttons.btnShop_IAP);
		menu.scroll_shop_iap = Wiring.Scroller(buttons.btnShop_IAP.gameObject, buttons.btnShop_IAP.gameObject, new Vector2(-500f, 0f), new Vector2(-900f, 0f));

		buttons.btnAchievement = Wiring.Btn("btnAchievement", menuGo, "Achievements");
		notifications.notif_achievement = Badge("notif_achievement", buttons.btnAchievement);
		menu.scroll_achv = Wiring.Scroller(buttons.btnAchievement.gameObject, buttons.btnAchievement.gameObject, new Vector2(-500f, -100f), new Vector2(-900f, -100f));

		buttons.btnSetting = Wiring.Btn("btnSetting", menuGo, "Settings");
		menu.scroll_settings = Wiring.Scroller(buttons.btnSetting.gameObject, buttons.btnSetting.gameObject, new Vector2(500f, 250f), new Vector2(900f, 250f));

		buttons.btnGPGS = Wiring.Btn("btnGPGS", menuGo, "Play Games");
		menu.scroll_gpgs = Wiring.Scroller(buttons.btnGPGS.gameObject, buttons.btnGPGS.gameObject, new Vector2(500f, 150f), new Vector2(900f, 150f));

		buttons.btnGPGA = Wiring.Btn("btnGPGA", menuGo, "Play Games Achievements");
		menu.scroll_gpga = Wiring.Scroller(buttons.btnGPGA.gameObject, buttons.btnGPGA.gameObject, new Vector2(500f, 50f), new Vector2(900f, 50f));

		buttons.btnFreeCash = Wiring.Btn("btnFreeCash", menuGo, "Free Cash");
		menu.scroll_freecash = Wiring.Scroller(buttons.btnFreeCash.gameObject, buttons.btnFreeCash.gameObject, new Vector2(-500f, -200f), new Vector2(-900f, -200f));

		buttons.btnPlayToMap = Wiring.Btn("btnPlayToMap", menuGo, "Play");
		notifications.notif_map = Badge("notif_map", buttons.btnPlayToMap);
		menu.btn_play = Wiring.Scaller(menuGo, buttons.btnPlayToMap.gameObject);

		return menu;
	}

	/// <summary>A "New" badge on a menu button, hidden until the menu's checker shows it.</summary>
	static GameObject Badge(string name, Button onButton)
	{
		var badge = Wiring.Child<Image>(name, onButton.gameObject).gameObject;
		Wiring.Label("Text", badge, "New");
		badge.SetActive(false);
		return badge;
	}

	// ---- pop-ups, tutorial, transition -----------------------------------------------------

	/// <summary>The yes/no and OK dialog: a dimming background and a window with the message.</summary>
	static void BuildPopWindow(GameObject canvas)
	{
		var popGo = Wiring.UI("PopWindow", canvas);
		var pop = popGo.AddComponent<CT_UIM_PopWindow>();
		var animator = popGo.AddComponent<CT_UI_Animator_PopWindow>();
		pop.dialog_animator = animator;

		var bg = Wiring.Child<Image>("Bg", popGo);
		animator.fader_bg = Wiring.ImageFader(popGo, bg.gameObject, 0.6f);

		var window = Wiring.UI("Window", popGo);
		animator.fade_scale_window = Wiring.FadeScale(popGo, window);
		pop.txt_dialog = Wiring.Label("txt_dialog", window, "");
		pop.btnYes = Wiring.Btn("btnYes", window);
		pop.txt_btn_yes = Wiring.Label("txt_btn_yes", pop.btnYes.gameObject, "Yes");
		pop.btnNo = Wiring.Btn("btnNo", window);
		pop.txt_btn_no = Wiring.Label("txt_btn_no", pop.btnNo.gameObject, "No");
	}

	/// <summary>The banner that pops up for 3 s when an achievement unlocks.</summary>
	static void BuildPopAchievement(GameObject canvas)
	{
		var popGo = Wiring.UI("PopAchievement", canvas);
		var pop = popGo.AddComponent<CT_UI_Pop_Achievement>();
		var window = Wiring.UI("Window", popGo);
		pop.txtDialog = Wiring.Label("txtDialog", window, "");
		pop.scaller_achievement = Wiring.FadeScale(popGo, window);
	}

	/// <summary>
	/// The rewards tutorial (step 02): a dimming background, the dialog with its Next button, and the
	/// highlight over the Rewards button shown from the second message on.
	/// </summary>
	static void BuildTutorial(GameObject canvas)
	{
		var tutGo = Wiring.UI("Tutorial", canvas);
		var tutorial = tutGo.AddComponent<CT_Tutorial>();

		var bg = Wiring.UI("Bg", tutGo);
		tutorial.bg_fader = Wiring.CanvasFader(tutGo, bg);

		var dialog = Wiring.UI("Dialog", tutGo);
		tutorial.dialog_fader = Wiring.CanvasFader(tutGo, dialog);
		var msgGo = Wiring.UI("Msg", dialog);
		tutorial.tut_dialog = msgGo.AddComponent<CT_TutorialMsg>();
		tutorial.tut_dialog.txtMsg = Wiring.Label("txtMsg", msgGo, "");
		tutorial.tut_dialog.animTime = 0.2f;

		var step = tutGo.AddComponent<CT_Tutorial_Step_02>();
		step.btnNextTutorialStep = Wiring.Btn("btnNext", dialog, "Next");
		step.btnNextTutorialStep.gameObject.SetActive(false);
		step.DialogMessages = new[] {
			"Welcome back, driver! Your fares also earn you KadoSaku reward points.",
			"Tap Rewards to see what your points can get you.",
			"Sign in to the rewards platform to collect your points. Have a nice drive!"
		};
		step.targetIndexToShowButtons = 1;
		tutorial.step_02 = step;

		var highlightHolder = Wiring.UI("TutRewardsButton", tutGo);
		var tutButton = highlightHolder.AddComponent<CT_TutorialButton>();
		var highlight = Wiring.UI("Highlight", highlightHolder);
		tutButton.btnTutorial = Wiring.Btn("btnTutorial", highlight, "Rewards");
		Wiring.CanvasFader(highlightHolder, highlight);
		step.tutview_btn_rewards = tutButton;
	}

	/// <summary>The logo that covers the screen while a scene loads.</summary>
	static void BuildScreenTransition(GameObject canvas)
	{
		var transitionGo = Wiring.UI("ScreenTransition", canvas);
		var transition = transitionGo.AddComponent<CT_UI_ScreenTransition>();
		var logo = Wiring.UI("Logo", transitionGo);
		Wiring.Label("Text", logo, "OBRITIA");
		transition.obritiaLogo = Wiring.CanvasFader(transitionGo, logo);
	}
}
