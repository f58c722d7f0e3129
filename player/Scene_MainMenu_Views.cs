/*
 * Builds the six views the main menu opens. Each builder makes a UI object under the canvas, puts
 * an animator and the manager it drives on that object, and returns the animator for Build to
 * place in its view holder slot. The manager's text, button and image fields are filled with
 * children made by the Wiring helpers. The list managers get a prefab built once here and make
 * their rows from it. Marks and list cards begin hidden, and the animators fade, scale or scroll
 * the view's panels between their show and hide poses.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The six views the main menu opens: car shop, shop, achievements, settings, map selection and
/// the rewards page, each with the concrete animator its view holder slot needs.
/// </summary>
public static partial class Scene_MainMenu
{
	/// <summary>
	/// The car shop: the list of cars (one item per car, made from the item prefab), the details
	/// window (name, NOS, SWAG, four stat bars) and the footer with the buy/drive button.
	/// </summary>
	static UI_Animator BuildCarShop(GameObject canvas)
	{
		var shopGo = Wiring.UI("CarShop", canvas);
		var animator = shopGo.AddComponent<CT_UI_Animator_CarShop>();
		var shop = shopGo.AddComponent<CT_UIM_CarShop>();
		// The animator reaches the shop manager through this field; both components sit on the
		// same CarShop object.
		animator.shopManager = shop;

		var list = Wiring.UI("CarList", shopGo);
		// The Content rect is made under the ScrollRect's own object and becomes the parent the
		// car items are placed under.
		shop.mScroll = Wiring.Child<ScrollRect>("Scroll", list);
		shop.CarShopListParent = (RectTransform)Wiring.UI("Content", shop.mScroll.gameObject).transform;
		shop.CarItemPrefab = CarItemPrefab();
		animator.car_list = Wiring.CanvasFader(shopGo, list);

		var status = Wiring.UI("StatusWindow", shopGo);
		shop.txtCarName = Wiring.Label("txtCarName", status, "");
		shop.txtNOS = Wiring.Label("txtNOS", status, "");
		shop.txtSWAG = Wiring.Label("txtSWAG", status, "");
		var stats = Wiring.UI("Stats", status);
		// CarStatsBar is filled in the order of these names: index 0 Speed, 1 Acceleration, 2
		// Handling, 3 BonusTime. Any code that reads the bars by index sees this order, so
		// changing the names changes which bar stands for which stat.
		string[] statNames = { "Speed", "Acceleration", "Handling", "BonusTime" };
		shop.CarStatsBar = new Image[statNames.Length];
		for (int i = 0; i < statNames.Length; i++)
		{
			var row = Wiring.UI(statNames[i], stats);
			Wiring.Label("Text", row, statNames[i]);
			shop.CarStatsBar[i] = Wiring.Child<Image>("Bar", row);
		}
		// The status window moves between (0,0) and (600,0), so it slides 600 to the right between
		// its two poses.
		animator.status_window = Wiring.Scroller(shopGo, status, Vector2.zero, new Vector2(600f, 0f));

		var footer = Wiring.UI("Footer", shopGo);
		shop.btnBuy = Wiring.Btn("btnBuy", footer);
		// The buy button carries the Drive label, the price and the three marks. Icon leaves the
		// marks inactive, so the shop has to switch on the ones that apply.
		shop.txtBtnDrive = Wiring.Label("txtBtnDrive", shop.btnBuy.gameObject, "Drive");
		shop.txtCarPrice = Wiring.Label("txtCarPrice", shop.btnBuy.gameObject, "");
		shop.imgCurrency_Cash = Icon("imgCurrency_Cash", shop.btnBuy.gameObject, "Cash");
		shop.imgCurrency_Gold = Icon("imgCurrency_Gold", shop.btnBuy.gameObject, "Gold");
		shop.imgLocked = Icon("imgLocked", shop.btnBuy.gameObject, "Locked");
		animator.line_footer = Wiring.Scroller(shopGo, footer, Vector2.zero, new Vector2(0f, -150f));

		return animator;
	}

	/// <summary>A car of the list: the button with its thumbnail, background and marks.</summary>
	static GameObject CarItemPrefab()
	{
		var prefab = EnginePlayer.NewPrefab("CarItem");
		// A RectTransform added to a plain GameObject replaces its Transform, which the UI layout
		// of the list needs.
		prefab.AddComponent<RectTransform>();
		var bg = prefab.AddComponent<Image>();
		var button = prefab.AddComponent<Button>();
		// Pointing the Button at the background image makes that image the button's target
		// graphic, so press and hover tints land on it.
		button.image = bg;
		var item = prefab.AddComponent<CT_UIM_CarShop_ItemChild>();
		item.ImgBg = bg;
		item.carImage = Wiring.Child<RawImage>("carImage", prefab);
		item.ImgSelected = Icon("ImgSelected", prefab, "Selected");
		item.img_buyable = Icon("img_buyable", prefab, "Buy");
		// Background colours for the three rarity fields: light grey for normal, blue for rare and
		// purple for epic, all fully opaque.
		item._normal = new Color(0.8f, 0.8f, 0.8f, 1f);
		item._rare = new Color(0.3f, 0.6f, 1f, 1f);
		item._epic = new Color(0.7f, 0.3f, 1f, 1f);
		return prefab;
	}

	/// <summary>
	/// The shop: its background and window fade in; the window lists one card per shop item, made
	/// from the item prefab.
	/// </summary>
	static UI_Animator BuildShop(GameObject canvas)
	{
		var shopGo = Wiring.UI("Shop", canvas);
		var animator = shopGo.AddComponent<CT_UI_Animator_IAP_Shop>();
		var shop = shopGo.AddComponent<CT_UIM_IAP_Shop>();
		animator.IapManager = shop;

		var bg = Wiring.UI("ShopBg", shopGo);
		// The background and the window get separate canvas faders, so the animator can fade each
		// of them on its own.
		animator.map_fader = Wiring.CanvasFader(shopGo, bg);
		var window = Wiring.UI("ShopWindow", shopGo);
		shop.ListParent = (RectTransform)Wiring.UI("Content", window).transform;
		animator.canvas_fader = Wiring.CanvasFader(shopGo, window);
		// The prefab is built once per scene build and handed to the shop, which makes one card
		// per item under ListParent.
		shop.map_item_prefab = ShopItemPrefab();

		return animator;
	}

	static GameObject ShopItemPrefab()
	{
		var prefab = UICard("ShopItem");
		var item = prefab.AddComponent<CT_UIM_IAP_Shop_Item>();
		// UICard has already added a UI_Showing_Card, so GetComponent finds that same card and
		// lets the item drive its show and hide.
		item.item_animator = prefab.GetComponent<UI_Showing_Card>();
		item.imgItemBg = Wiring.Child<Image>("imgItemBg", prefab);
		item.imgItemImage = Wiring.Child<Image>("imgItemImage", prefab);
		item.txtItemName = Wiring.Label("txtItemName", prefab, "");
		item.txtItemContent = Wiring.Label("txtItemContent", prefab, "");
		item.btnBuy = Wiring.Btn("btnBuy", prefab);
		item.txtItemPrice = Wiring.Label("txtItemPrice", item.btnBuy.gameObject, "");
		// The currency mark starts with the Gold text. Soft and hard currency sprites are supplied
		// below for the item to switch between.
		item.imgCurrencyIcon = Icon("imgCurrencyIcon", item.btnBuy.gameObject, "Gold");
		item.spr_soft_curr = new Sprite { name = "Card_Soft" };
		item.spr_hard_curr = new Sprite { name = "Card_Hard" };
		return prefab;
	}

	/// <summary>
	/// Achievements: a window with its title and tabs, the achievement list and the passenger
	/// collection, each a scroll list of rows made from its row prefab.
	/// </summary>
	static UI_Animator BuildAchievements(GameObject canvas)
	{
		var achGo = Wiring.UI("Achievement", canvas);
		var animator = achGo.AddComponent<CT_UI_Animator_Achievement>();
		var manager = achGo.AddComponent<CT_UIM_Achievement>();
		// Manager, list and collection all live on the Achievement object. The manager reaches the
		// other two through Achivement_List and Achivement_Collection.
		var list = achGo.AddComponent<CT_UIM_Achievement_List>();
		var collection = achGo.AddComponent<CT_UIM_Achievement_PasasangerCollection>();
		animator.achievementManager = manager;
		manager.Achivement_List = list;
		manager.Achivement_Collection = collection;

		var window = Wiring.UI("Window", achGo);
		var title = Wiring.UI("Title", window);
		manager.txtTabTitle = Wiring.Label("txtTabTitle", title, "Achievement List");
		// The title and tab lines begin at their show pose. Their hide pose is 300 higher, so a
		// title shown at (0,200) hides at (0,500).
		animator.line_title = ShownScroller(achGo, title, new Vector2(0f, 200f));
		var tabs = Wiring.UI("Tabs", window);
		manager.btnList = Wiring.Btn("btnList", tabs, "Achievements");
		manager.btnCollection = Wiring.Btn("btnCollection", tabs, "Passengers");
		animator.line_tabs = ShownScroller(achGo, tabs, new Vector2(0f, 150f));

		list.mScroll = Wiring.Child<ScrollRect>("ListScroll", window);
		list.ListParent = Wiring.UI("Content", list.mScroll.gameObject).transform;
		list.ChildPrefab = AchievementRowPrefab();
		// The animator receives the list's ScrollRect, which is separate from the collection's
		// scroll.
		animator.list_scroller = list.mScroll;

		collection.mScroll = Wiring.Child<ScrollRect>("CollectionScroll", window);
		collection.ListParent = Wiring.UI("Content", collection.mScroll.gameObject).transform;
		collection.ChildPrefab = CollectionRowPrefab();
		// Only the collection scroll starts inactive. The achievement list shows first, which
		// matches the "Achievement List" title text.
		collection.mScroll.gameObject.SetActive(false);

		animator.scale_window = Wiring.CanvasFader(achGo, window);
		return animator;
	}

	static GameObject AchievementRowPrefab()
	{
		var prefab = EnginePlayer.NewPrefab("AchievementRow");
		prefab.AddComponent<RectTransform>();
		var row = prefab.AddComponent<CT_UIM_Child_List>();
		row.imgIcon = Wiring.Child<Image>("imgIcon", prefab);
		row.txtTitle = Wiring.Label("txtTitle", prefab, "");
		row.txtDescription = Wiring.Label("txtDescription", prefab, "");
		row.btnClaim = Wiring.Btn("btnClaim", prefab);
		row.txtClaim = Wiring.Label("txtClaim", row.btnClaim.gameObject, "");
		return prefab;
	}

	static GameObject CollectionRowPrefab()
	{
		var prefab = EnginePlayer.NewPrefab("CollectionRow");
		prefab.AddComponent<RectTransform>();
		var row = prefab.AddComponent<CT_UIM_Child_Collection>();
		row.imgPhoto = Wiring.Child<Image>("imgPhoto", prefab);
		row.txtName = Wiring.Label("txtName", prefab, "");
		row.txtCount = Wiring.Label("txtCount", prefab, "");
		row.btnDetails = Wiring.Btn("btnDetails", prefab, "Details");
		return prefab;
	}

	/// <summary>
	/// Settings: title and tabs, and three windows: general (music, sound, shadow toggles, and the
	/// play-services rows: connect, achievements, restore),
	/// support (contact, rate, other games, restore purchase) and the scrolling credits.
	/// </summary>
	static UI_Animator BuildSettings(GameObject canvas)
	{
		var setGo = Wiring.UI("Setting", canvas);
		var animator = setGo.AddComponent<CT_UI_Animator_Setting>();
		var settings = setGo.AddComponent<CT_UIM_Settings>();
		animator.settingWindow = settings;

		var title = Wiring.UI("Title", setGo);
		settings.txtSettingTitle = Wiring.Label("txtSettingTitle", title, "");
		settings.txtGameVersion = Wiring.Label("txtGameVersion", title, "");
		// The title line sits at (0,250) and the tabs at (0,180), and both move up to y 450 at
		// their other pose.
		animator.line_title = Wiring.Scroller(setGo, title, new Vector2(0f, 250f), new Vector2(0f, 450f));
		var tabs = Wiring.UI("Tabs", setGo);
		settings.btnTab_Sound = Wiring.Btn("btnTab_Sound", tabs, "General");
		settings.btnTab_Support = Wiring.Btn("btnTab_Support", tabs, "Support");
		settings.btnTabCredits = Wiring.Btn("btnTabCredits", tabs, "Credits");
		animator.line_tabs = Wiring.Scroller(setGo, tabs, new Vector2(0f, 180f), new Vector2(0f, 450f));

		var general = Wiring.UI("General", setGo);
		settings.setting_general = general.AddComponent<CT_UIM_Settings_General>();
		settings.setting_general.btnToggle_music = Toggle("Row_Music", general, "Music", "btnToggle_music");
		settings.setting_general.btnToggle_sfx = Toggle("Row_Sound", general, "Sound", "btnToggle_sfx");
		settings.setting_general.btnToggle_shadow = Toggle("Row_Shadow", general, "Shadow", "btnToggle_shadow");
		// Toggle places the button inside its Row_Shadow row, so the button's parent is the whole
		// row, title included.
		settings.setting_general._settingShadow = settings.setting_general.btnToggle_shadow.transform.parent.gameObject;
		var playService = settings.setting_playService = general.AddComponent<CT_UIM_Settings_PlayService>();
		playService.btnToggle_connect = Toggle("Row_PlayGames", general, "Play Games", "btnToggle_connect");
		// Row_PlayGames is taken the same way, through the toggle button's parent.
		playService._item_gpgs = playService.btnToggle_connect.transform.parent.gameObject;
		// The achievements row is built by hand because it holds a plain Btn, not a toggle, and
		// Toggle only makes toggle buttons.
		playService._item_achievement = Wiring.UI("Row_Achievement", general);
		playService.btnAchievement = Wiring.Btn("btnAchievement", playService._item_achievement, "Achievements");
		// With a null row name, the restore button goes straight under General with no title row.
		// Support gets its own object of the same name further down.
		playService.btnToggle_restorePurchase = Toggle(null, general, null, "btnRestorePurchase");
		settings.window_sound = Wiring.FadeScale(setGo, general);

		var support = Wiring.UI("Support", setGo);
		settings.setting_support = support.AddComponent<CT_UIM_Settings_Support>();
		settings.setting_support.btnToggle_ContactUs = Toggle(null, support, null, "btnContactUs");
		settings.setting_support.btnToggle_RateUs = Toggle(null, support, null, "btnRateUs");
		settings.setting_support.btnToggle_MoreGames = Toggle(null, support, null, "btnMoreGames");
		settings.setting_support.btnToggle_restorePurchase = Toggle(null, support, null, "btnRestorePurchase");
		settings.window_Support = Wiring.FadeScale(setGo, support);

		var credits = Wiring.UI("Credits", setGo);
		var scroll = Wiring.Child<ScrollRect>("Scroll", credits);
		var roll = scroll.gameObject.AddComponent<CT_UIM_Settings_Credits>();
		roll.mScroll = scroll;
		roll.content_parent = (RectTransform)Wiring.UI("Content", scroll.gameObject).transform;
		// A view of 300 over credits 1800 high: they scroll by 1500 (endYPost) from top to bottom.
		((RectTransform)scroll.transform).sizeDelta = new Vector2(600f, 300f);
		roll.content_parent.sizeDelta = new Vector2(600f, 1800f);
		// This sets the ScrollRect's serialized m_Content field to the content rect, so the scroll
		// view moves that rect when it scrolls.
		Wiring.Set(scroll, "m_Content", roll.content_parent);
		roll.mCreditsText = Wiring.Label("txtCredits", roll.content_parent.gameObject, "");
		roll.mAsset = Wiring.Data("Credits.txt");
		// Over 30 s with linear easing the 1500 travel gives a constant 50 units a second. Raising
		// endYPost without raising the time makes the roll faster.
		roll.EstimatedEndTime = 30f;
		roll.endYPost = 1500f;
		roll.mEase = DG.Tweening.Ease.Linear;
		settings.window_Credits = Wiring.FadeScale(setGo, credits);

		return animator;
	}

	/// <summary>
	/// A UI_Btn_Toggle button (its label Text as child 0), in a row with a title when one is given.
	/// </summary>
	static UI_Btn_Toggle Toggle(string rowName, GameObject parent, string title, string buttonName)
	{
		var holder = parent;
		// A null rowName places the button directly under parent, and title is then not used.
		// Otherwise a row named rowName gets a Title label and holds the button.
		if (rowName != null)
		{
			holder = Wiring.UI(rowName, parent);
			Wiring.Label("Title", holder, title);
		}
		var button = Wiring.Btn(buttonName, holder, "");
		// The toggle component goes on the button's own object. Callers that need the whole row
		// reach it through transform.parent, which is the row only when a row name was given.
		return button.gameObject.AddComponent<UI_Btn_Toggle>();
	}

	/// <summary>
	/// Map selection: the city list (one item per city, made from the item prefab), the city's
	/// background and the details panel with its play button.
	/// </summary>
	static UI_Animator BuildMapSelection(GameObject canvas, CT_UI_ButtonHolder buttons)
	{
		var mapGo = Wiring.UI("MapSelection", canvas);
		var animator = mapGo.AddComponent<CT_UI_Animator_MapSelection>();
		var selection = mapGo.AddComponent<CT_UIM_MapSelection>();
		animator.MapSelectionManager = selection;

		var bg = Wiring.UI("MapBg", mapGo);
		// BG_Mover draws on a single background image and has three city sprites. The same mover
		// is given to the details panel as main_bg below.
		var mover = bg.AddComponent<BG_Mover>();
		mover.BgImages = new[] { Wiring.Child<Image>("Bg", bg) };
		mover.CitySprites = new[] { new Sprite { name = "City_0" }, new Sprite { name = "City_1" }, new Sprite { name = "City_2" } };
		animator.map_fader = Wiring.CanvasFader(mapGo, bg);

		var listWindow = Wiring.UI("ListWindow", mapGo);
		selection.ListParent = (RectTransform)Wiring.UI("Content", listWindow).transform;
		selection.map_item_prefab = MapItemPrefab();
		animator.canvas_fader = Wiring.CanvasFader(mapGo, listWindow);

		var detailsGo = Wiring.UI("Details", mapGo);
		var details = detailsGo.AddComponent<CT_UIM_MapDetails>();
		selection.map_detail = details;
		details.main_bg = mover;
		details.txtCityName = Wiring.Label("txtCityName", detailsGo, "");
		details.av_income = Detail("av_income", detailsGo, "Average Income");
		details.av_rep = Detail("av_rep", detailsGo, "Average Reputation");
		details.unlock_rep = Detail("unlock_rep", detailsGo, "Reputation To Unlock");
		var population = Wiring.UI("Population", detailsGo);
		details.PopulationList = new List<CT_UI_ItemDetail>();
		// One population row is made for each name in PASSENGER_TYPE, so the number of rows
		// follows the enum. An enum with four names gives rows Population_0 to Population_3.
		for (int i = 0; i < System.Enum.GetNames(typeof(PASSENGER_TYPE)).Length; i++)
			details.PopulationList.Add(Detail("Population_" + i, population, ""));
		// Besides these fixed rows, the details panel gets a prefab of the same row layout of its
		// own.
		details.ItemDetailPrefab = DetailPrefab();

		var playHolder = Wiring.UI("PlayButton", detailsGo);
		// The play button goes into the shared button holder as btnPlay and scales in and out
		// together with its PlayButton holder.
		buttons.btnPlay = Wiring.Btn("btnPlay", playHolder, "Play");
		details.btn_play = Wiring.Scaller(playHolder, buttons.btnPlay.gameObject);

		// The details panel moves between (0,0) and (700,0), sliding 700 to the right.
		animator.scroll_detail = Wiring.Scroller(mapGo, detailsGo, Vector2.zero, new Vector2(700f, 0f));
		return animator;
	}

	static GameObject MapItemPrefab()
	{
		var prefab = UICard("MapItem");
		var item = prefab.AddComponent<CT_UIM_MapSelection_Item>();
		item.item_animator = prefab.GetComponent<UI_Showing_Card>();
		item.btnMap = Wiring.Btn("btnMap", prefab);
		item.txtMapName = Wiring.Label("txtMapName", item.btnMap.gameObject, "");
		item.img_available = Icon("img_available", prefab, "Available");
		item.img_selected = Icon("img_selected", prefab, "Selected");
		item.img_locked = Icon("img_locked", prefab, "Locked");
		return prefab;
	}

	static CT_UI_ItemDetail Detail(string name, GameObject parent, string title)
	{
		var go = Wiring.UI(name, parent);
		var detail = go.AddComponent<CT_UI_ItemDetail>();
		detail.txtTitle = Wiring.Label("txtTitle", go, title);
		detail.txtDetailValue = Wiring.Label("txtDetailValue", go, "");
		return detail;
	}

	static GameObject DetailPrefab()
	{
		var prefab = EnginePlayer.NewPrefab("ItemDetail");
		prefab.AddComponent<RectTransform>();
		var detail = prefab.AddComponent<CT_UI_ItemDetail>();
		detail.txtTitle = Wiring.Label("txtTitle", prefab, "");
		detail.txtDetailValue = Wiring.Label("txtDetailValue", prefab, "");
		return prefab;
	}

	/// <summary>
	/// The rewards view: a panel behind the rewards platform's own page, shown while it is open.
	/// </summary>
	static UI_Animator BuildRewards(GameObject canvas)
	{
		var rewardsGo = Wiring.UI("Rewards", canvas);
		var view = rewardsGo.AddComponent<Test_UI_Animator>();
		// The panel is the Test_UI_Animator's view. It is made inactive here, so it stays hidden
		// until the animator shows it.
		view.view = Wiring.UI("Panel", rewardsGo);
		Wiring.Label("Text", view.view, "KadoSaku Rewards");
		view.view.SetActive(false);
		return view;
	}

	// ---- helpers ---------------------------------------------------------------------------

	/// <summary>A scroller for a line that starts (and in the view stays) shown.</summary>
	static UI_ScrollerRect ShownScroller(GameObject host, GameObject target, Vector2 show)
	{
		var scroller = host.AddComponent<UI_ScrollerRect>();
		scroller.rect_to_scroll = (RectTransform)target.transform;
		// The hide pose is always 300 above the show pose, whatever show pose is passed in.
		scroller.showPost = show;
		scroller.hidePost = show + new Vector2(0f, 300f);
		// The rect is placed at its show pose and the scroller is marked as shown. Without both
		// steps the line would not start in its shown state.
		scroller.rect_to_scroll.anchoredPosition = show;
		scroller.isWindowShowed = true;
		return scroller;
	}

	/// <summary>An image mark with a Text saying what it marks; starts hidden.</summary>
	static Image Icon(string name, GameObject parent, string text)
	{
		var image = Wiring.Child<Image>(name, parent);
		// The child Text names the mark. The whole image starts inactive, and its manager switches
		// it on.
		Wiring.Label("Text", image.gameObject, text);
		image.gameObject.SetActive(false);
		return image;
	}

	/// <summary>A list card prefab that shows and hides with UI_Showing_Card; starts hidden.</summary>
	static GameObject UICard(string name)
	{
		var prefab = EnginePlayer.NewPrefab(name);
		prefab.AddComponent<RectTransform>();
		var group = prefab.AddComponent<CanvasGroup>();
		// Alpha 0, scale 0 and an inactive object match the card's hide values. A new card
		// therefore starts at its hide pose, 40 below its place, until UI_Showing_Card shows it.
		group.alpha = 0f;
		var card = prefab.AddComponent<UI_Showing_Card>();
		card.my_canvas = group;
		card.my_rect = (RectTransform)prefab.transform;
		card.hideScale = 0f;
		card.hideAlpha = 0f;
		card.hidePost = new Vector2(0f, -40f);
		prefab.transform.localScale = Vector3.zero;
		prefab.SetActive(false);
		return prefab;
	}
}
