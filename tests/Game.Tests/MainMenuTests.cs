using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Steps;

/// <summary>
/// The main menu's features, each through the scenes the player builds: taps, the back key,
/// waits, and `screen` to read what the menu shows.
/// </summary>
public class MainMenuTests
{
	const string Menu = "Canvas/MainMenu/";
	const string Pop = "Canvas/PopWindow/Window/";

	/// <summary>
	/// A program start up to the main menu. A new install agrees to the disclaimer with its first
	/// round behind it (the game in state), a returning player goes there straight.
	/// </summary>
	static GamePlayer StartToMenu(string data = null, string state = "FREE_PLAY")
	{
		var player = new GamePlayer();
		player.Start(1, data ?? GamePlayer.NewDataDir());
		player.Execute("wait 3.2");
		if (player.Execute("screen").Contains("Canvas/Disclaimer/Window/Title"))
		{
			Ok(player, "call GameManager SetGameState " + state);
			Ok(player, Agree);
		}
		player.Execute("wait 4.5");
		Assert.Equal("MAIN_MENU", SceneManager.GetActiveScene().name);
		return player;
	}

	/// <summary>Taps PATH, then waits out the menu's 0.4 s navigation lock and the animations.</summary>
	static void Tap(GamePlayer player, string path, float wait = 0.6f)
	{
		Ok(player, "tap " + path);
		player.Execute("wait " + wait.ToString(System.Globalization.CultureInfo.InvariantCulture));
	}

	static void Back(GamePlayer player)
	{
		Ok(player, "key Escape");
		player.Execute("wait 0.6");
	}

	static string Screen(GamePlayer player) { return player.Execute("screen"); }

	static DH_PlayerProgress Progress { get { return CT_GameManager.Instance.PlayerProgress; } }

	static bool OnMainMenu(GamePlayer player)
	{
		string screen = Screen(player);
		return screen.Contains(Menu + "btnShop_Car/Text: Vehicles") && screen.Contains(Menu + "btnPlayToMap/Text: Play")
			&& !screen.Contains("Canvas/BackButton/btnBack");
	}

	// ---- navigation ------------------------------------------------------------------------

	[Fact]
	public void EachMenuButtonOpensItsView_BackAndEscapeReturn_BackOnTheMenuAsksToExit()
	{
		var player = StartToMenu();
		Assert.True(OnMainMenu(player));

		Tap(player, Menu + "btnShop_Car");
		Assert.Contains("Canvas/CarShop/StatusWindow/txtCarName: Angkot Oren", Screen(player));
		Assert.False(OnMainMenu(player));
		Tap(player, "Canvas/BackButton/btnBack");
		Assert.True(OnMainMenu(player));

		Tap(player, Menu + "btnShop_IAP");
		Assert.Contains("Canvas/Shop/ShopWindow/Content/Map_000/txtItemName: Pile Of Gold", Screen(player));
		Back(player);
		Assert.True(OnMainMenu(player));

		Tap(player, Menu + "btnAchievement");
		Assert.Contains("Canvas/Achievement/Window/Title/txtTabTitle: Achievement List", Screen(player));
		Back(player);
		Assert.True(OnMainMenu(player));

		Tap(player, Menu + "btnSetting");
		Assert.Contains("Canvas/Setting/Title/txtSettingTitle: General Setting", Screen(player));
		Tap(player, "Canvas/BackButton/btnBack");
		Assert.True(OnMainMenu(player));

		Tap(player, Menu + "btnPlayToMap");
		Assert.Contains("Canvas/MapSelection/Details/txtCityName: Jakarta", Screen(player));
		Back(player);
		Assert.True(OnMainMenu(player));

		// Back on the main menu asks to exit: No keeps the game, Yes quits.
		Back(player);
		Assert.Contains(Pop + "txt_dialog: Do You Want To Exit The Game?", Screen(player));
		Tap(player, Pop + "btnNo", 1.2f);
		Assert.DoesNotContain("Canvas/PopWindow/Window", Screen(player));
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, EnginePlayer.QuitCount);

		Tap(player, Menu + "btnShop_Car");
		Assert.False(OnMainMenu(player));
		Tap(player, "Canvas/BackButton/btnBack");
		Assert.True(OnMainMenu(player));
		Back(player);
		Assert.Contains(Pop + "txt_dialog: Do You Want To Exit The Game?", Screen(player));
		Tap(player, Pop + "btnYes");
		Assert.Equal(1, EnginePlayer.QuitCount);
	}

	// ---- status bar ------------------------------------------------------------------------

	[Fact]
	public void StatusBarShowsCashGoldReputation_RewardsPointsShowLoginUntilSignedIn()
	{
		var player = StartToMenu();
		const string Bar = "Canvas/Profile/StatusBar/";
		string screen = Screen(player);
		Assert.Contains(Bar + "btnStatusCash/txtCash: 0", screen);
		Assert.Contains(Bar + "btnStatusGold/txtGold: 0", screen);
		Assert.Contains(Bar + "Reputation/txtRep: 0", screen);
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: Login", screen);

		// What a round and its gold pick-ups leave: values shown as whole numbers.
		CT_GameManager.Instance.AddGameResult(42.4f, 0, 1250.6f);
		CT_GameManager.Instance.GiveGold(7f);
		screen = Screen(player);
		Assert.Contains(Bar + "btnStatusCash/txtCash: 1251", screen);
		Assert.Contains(Bar + "btnStatusGold/txtGold: 7", screen);
		Assert.Contains(Bar + "Reputation/txtRep: 42", screen);

		// Cash (and gold) lead to the shop.
		Tap(player, Bar + "btnStatusCash");
		Assert.Contains("Canvas/Shop/ShopWindow/Content/Map_000/txtItemName: Pile Of Gold", Screen(player));
		Back(player);
		Assert.True(OnMainMenu(player));

		// The rewards points sign in to the platform, which then answers the player's credits: 10
		// for each of two claimed achievements, then the 15 points of a round with two drop-offs.
		Tap(player, Bar + "btnStatusKado", 1.6f);
		Assert.True(FentazaPlatformManager.Instance.IsLoginPlatform);
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: 0", Screen(player));
		CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.First_Passenger, 1);
		Tap(player, Menu + "btnAchievement");
		foreach (string row in new[] { Rows + "Achievement_0.0/", Hunter })
		{
			Tap(player, row + "btnClaim", 0.3f);
			Tap(player, Pop + "btnYes", 1.2f);
		}
		Back(player);
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: 20", Screen(player));
		CT_GameManager.Instance.AddGameResult(0f, 15, 0f);
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: 35", Screen(player));
	}

	// ---- car shop --------------------------------------------------------------------------

	const string Shop = "Canvas/CarShop/";
	const string Bajaj = Shop + "CarList/Scroll/Content/CarItem_BAJAJ";

	static string CarOnShow { get { return UnityEngine.Object.FindObjectOfType<CT_UIM_CarMeshGenerator>().currentCarName; } }

	/// <summary>Taps the buy button and confirms; what follows shows once the dialog has closed.</summary>
	static void BuyAndConfirm(GamePlayer player)
	{
		Tap(player, Shop + "Footer/btnBuy", 0.2f);
		Assert.Contains(Pop + "txt_dialog: Buy This Vehicle ?", Screen(player));
		Tap(player, Pop + "btnYes", 1.6f);
	}

	[Fact]
	public void CarShopListsPreviewsEquipsAndBuysWithCashOrGold()
	{
		var player = StartToMenu();
		Assert.Equal("ANGKOT_OREN", CarOnShow);

		Tap(player, Menu + "btnShop_Car");
		string screen = Screen(player);
		// Owned and available cars are listed; locked ones (reputation, maps, cars owned) are not.
		Assert.Contains(Shop + "CarList/Scroll/Content/CarItem_ANGKOT_OREN/ImgSelected/Text: Selected", screen);
		Assert.NotNull(EnginePlayer.Find(Bajaj));
		Assert.True(EnginePlayer.Find(Bajaj).activeSelf);
		Assert.False(EnginePlayer.Find(Shop + "CarList/Scroll/Content/CarItem_TAXI_WHITE").activeSelf);
		Assert.DoesNotContain(Bajaj + "/img_buyable", screen);
		Assert.Contains(Shop + "Footer/btnBuy/txtBtnDrive: Drive", screen);

		// Preview: details, price in cash and the model; the equipped car stays.
		Tap(player, Bajaj);
		screen = Screen(player);
		Assert.Contains(Shop + "StatusWindow/txtCarName: Bajaj", screen);
		Assert.Contains(Shop + "Footer/btnBuy/txtCarPrice: 5000", screen);
		Assert.Contains(Shop + "Footer/btnBuy/imgCurrency_Cash/Text: Cash", screen);
		Assert.Contains(Bajaj + "/ImgSelected/Text: Selected", screen);
		Assert.Equal("BAJAJ", CarOnShow);
		Assert.Equal(0, Progress.equiped_car_index);

		// Not enough cash.
		BuyAndConfirm(player);
		Assert.Contains(Pop + "txt_dialog: Not Enough Cash", Screen(player));
		Tap(player, Pop + "btnYes", 1.2f);
		Assert.DoesNotContain(Pop, Screen(player));

		// Leaving after previewing a car not owned puts the equipped one back on show.
		Back(player);
		Assert.True(OnMainMenu(player));
		Assert.Equal("ANGKOT_OREN", CarOnShow);

		// With the cash of a round the car is buyable, bought, equipped and paid for.
		CT_GameManager.Instance.AddGameResult(0f, 0, 6000f);
		Tap(player, Menu + "btnShop_Car");
		Tap(player, Bajaj);
		Assert.Contains(Bajaj + "/img_buyable/Text: Buy", Screen(player));
		BuyAndConfirm(player);
		screen = Screen(player);
		Assert.Contains(Shop + "Footer/btnBuy/txtBtnDrive: Drive", screen);
		Assert.DoesNotContain(Bajaj + "/img_buyable", screen);
		Assert.Contains("Canvas/Profile/StatusBar/btnStatusCash/txtCash: 1000", screen);
		Assert.Equal(new[] { 0, 1 }, Progress.OwnedCarIndex.OrderBy(i => i));
		Assert.Equal(1, Progress.equiped_car_index);

		// Selecting an owned car equips it; Drive goes on to the map selection.
		Tap(player, Shop + "CarList/Scroll/Content/CarItem_ANGKOT_OREN");
		Assert.Equal(0, Progress.equiped_car_index);
		Assert.Equal("ANGKOT_OREN", CarOnShow);
		Tap(player, Bajaj);
		Assert.Equal(1, Progress.equiped_car_index);
		Tap(player, Shop + "Footer/btnBuy");
		Assert.Contains("Canvas/MapSelection/Details/txtCityName: Jakarta", Screen(player));
		Back(player);
		Assert.True(OnMainMenu(player));
		Assert.Equal("BAJAJ", CarOnShow);

		// Owning two cars makes the blue taxi available, for gold.
		Tap(player, Menu + "btnShop_Car");
		const string Blue = Shop + "CarList/Scroll/Content/CarItem_TAXI_BLUE";
		Assert.True(EnginePlayer.Find(Blue).activeSelf);
		Tap(player, Blue);
		screen = Screen(player);
		Assert.Contains(Shop + "Footer/btnBuy/txtCarPrice: 25", screen);
		Assert.Contains(Shop + "Footer/btnBuy/imgCurrency_Gold/Text: Gold", screen);
		BuyAndConfirm(player);
		Assert.Contains(Pop + "txt_dialog: Not Enough Gold", Screen(player));
		// In the second the closing dialog keeps time stopped, the list takes one pick after another.
		Tap(player, Pop + "btnYes", 0.1f);
		Tap(player, Bajaj);
		Tap(player, Blue);
		Assert.Equal("TAXI_BLUE", CarOnShow);
		CT_GameManager.Instance.GiveGold(30f);
		BuyAndConfirm(player);
		Assert.Contains("Canvas/Profile/StatusBar/btnStatusGold/txtGold: 5", Screen(player));
		Assert.Equal(3, Progress.equiped_car_index);
		Assert.Equal("TAXI_BLUE", CarOnShow);
		// A car that needs a map not reached yet stays off the list.
		Assert.False(EnginePlayer.Find(Shop + "CarList/Scroll/Content/CarItem_RX7").activeSelf);
	}

	// ---- achievements ----------------------------------------------------------------------

	const string Rows = "Canvas/Achievement/Window/ListScroll/Content/";
	const string Hunter = Rows + "Achievement_16.0/";

	/// <summary>Opens the achievements and claims Reward Hunter, signing in first as the row asks.</summary>
	static void SignInAndClaimRewardHunter(GamePlayer player)
	{
		Tap(player, Menu + "btnAchievement");
		Assert.Contains(Hunter + "btnClaim/txtClaim: 0/1", Screen(player));
		// Signed out, the claim only signs in; the sign-in itself is what Reward Hunter counts.
		Tap(player, Hunter + "btnClaim", 0.2f);
		Assert.True(FentazaPlatformManager.Instance.IsLoginPlatform);
		Assert.Contains("Canvas/PopAchievement/Window/txtDialog: Achievement <color=green>Reward Hunter</color> Unlocked!!", Screen(player));
		Assert.Equal(UNLOCK_STATUS.UNLOCKED, Progress.Achievement_Status[16]);
		Tap(player, Hunter + "btnClaim", 0.3f);
		Assert.Contains(Pop + "txt_dialog: You Get : \\n5 Gold \\n10 Kado Poin \\n", Screen(player));
		Tap(player, Pop + "btnYes", 1.2f);
	}

	[Fact]
	public void AchievementRowsShowProgress_ClaimNeedsThePlatformLoginAndPaysOnce_CollectionTab()
	{
		var player = StartToMenu();
		Tap(player, Menu + "btnAchievement");
		string screen = Screen(player);
		Assert.Contains(Rows + "Achievement_0.0/txtTitle: First Passenger", screen);
		Assert.Contains(Rows + "Achievement_1.0/txtDescription: Drop off 50 passengers", screen);
		Assert.Contains(Rows + "Achievement_1.0/btnClaim/txtClaim: 0/50", screen);

		// Progress made in rounds shows on the next visit.
		CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Transporter, 4);
		Back(player);
		SignInAndClaimRewardHunter(player);
		Assert.Contains(Rows + "Achievement_1.0/btnClaim/txtClaim: 4/50", Screen(player));
		Assert.Contains(Hunter + "btnClaim/txtClaim: Claimed", Screen(player));
		Assert.Equal(5f, Progress.Player_Gold);
		Assert.Equal(10f, Progress.Player_KadoPoint);
		Assert.Equal(UNLOCK_STATUS.CLAIMED, Progress.Achievement_Status[16]);

		// Paid once: a second claim is refused; a row short of its target claims nothing.
		Tap(player, Hunter + "btnClaim", 0.3f);
		Assert.Contains(Pop + "txt_dialog: This Achievement Is Already Claimed", Screen(player));
		Tap(player, Pop + "btnYes", 1.2f);
		Tap(player, Rows + "Achievement_1.0/btnClaim", 0.3f);
		Assert.DoesNotContain(Pop, Screen(player));
		Assert.Equal(5f, Progress.Player_Gold);

		// The passenger collection tab, and back to the list.
		Tap(player, "Canvas/Achievement/Window/Tabs/btnCollection");
		screen = Screen(player);
		Assert.Contains("Canvas/Achievement/Window/Title/txtTabTitle: Passanger Collection", screen);
		Assert.Contains("Canvas/Achievement/Window/CollectionScroll/Content/COLLECTION_0.0/txtName: Pak Budi", screen);
		Assert.Contains("Canvas/Achievement/Window/CollectionScroll/Content/COLLECTION_9.0/txtName: Madam Minister", screen);
		Assert.DoesNotContain(Rows, screen);
		Tap(player, "Canvas/Achievement/Window/Tabs/btnList");
		Assert.Contains("Canvas/Achievement/Window/Title/txtTabTitle: Achievement List", Screen(player));
		Assert.DoesNotContain("COLLECTION_0.0", Screen(player));
	}

	// ---- progress --------------------------------------------------------------------------

	[Fact]
	public void MenuChangesAreThereAfterARestart_FreshDataWipesThem_PendingAchievementIdsKept()
	{
		string data = GamePlayer.NewDataDir();
		var player = StartToMenu(data);

		// A bought car and a claimed achievement (its play-games id waits for a sign-in there).
		CT_GameManager.Instance.AddGameResult(0f, 0, 6000f);
		Tap(player, Menu + "btnShop_Car");
		Tap(player, Bajaj);
		BuyAndConfirm(player);
		Back(player);
		SignInAndClaimRewardHunter(player);
		Back(player);
		Assert.True(OnMainMenu(player));
		Assert.Equal(new[] { "ach_reward_hunter" }, CT_GameManager.Instance.LateGoogleAchievementsID);

		// A restart: the returning player lands in the menu with all of it.
		player = StartToMenu(data);
		string screen = Screen(player);
		Assert.Contains("Canvas/Profile/StatusBar/btnStatusCash/txtCash: 1000", screen);
		Assert.Contains("Canvas/Profile/StatusBar/btnStatusGold/txtGold: 5", screen);
		Assert.Equal(1, Progress.equiped_car_index);
		Assert.Contains(1, Progress.OwnedCarIndex);
		Assert.Equal("BAJAJ", CarOnShow);
		Assert.Equal(new[] { "ach_reward_hunter" }, CT_GameManager.Instance.LateGoogleAchievementsID);
		Tap(player, Menu + "btnAchievement");
		Assert.Contains(Hunter + "btnClaim/txtClaim: Claimed", Screen(player));

		// The same start with the manager's fresh-data switch on (--fresh-data) wipes the saved progress.
		player = new GamePlayer();
		player.Start(1, data, freshData: true);
		player.Execute("wait 3.2");
		Assert.Contains("Canvas/Disclaimer/Window/Title: Disclaimer", Screen(player));
		Assert.Equal(0f, Progress.Player_Cash);
		Assert.Equal(new[] { 0 }, Progress.OwnedCarIndex);
		Assert.Empty(CT_GameManager.Instance.LateGoogleAchievementsID);
	}

	// ---- shop ------------------------------------------------------------------------------

	const string Items = "Canvas/Shop/ShopWindow/Content/";

	/// <summary>Taps an item's buy button and confirms the purchase.</summary>
	static void Purchase(GamePlayer player, int item, string name)
	{
		Tap(player, Items + "Map_" + item.ToString("000") + "/btnBuy", 0.2f);
		Assert.Contains(Pop + "txt_dialog: Purchase " + name + " ?", Screen(player));
		Tap(player, Pop + "btnYes", 1.6f);
	}

	[Fact]
	public void GoldPurchasesGiveTheirContents_RealMoneyIsAnsweredUnpaid_StarterRestoreFindsNothing()
	{
		var player = StartToMenu();
		Tap(player, Menu + "btnShop_IAP");
		string screen = Screen(player);
		Assert.Contains(Items + "Map_000/txtItemName: Pile Of Gold", screen);
		Assert.Contains(Items + "Map_000/txtItemContent: 50 Gold", screen);
		Assert.Contains(Items + "Map_000/btnBuy/txtItemPrice: $0.99", screen);
		Assert.Contains(Items + "Map_003/txtItemName: Cash Stack", screen);
		Assert.Contains(Items + "Map_003/btnBuy/txtItemPrice: 10.00", screen);
		Assert.Contains(Items + "Map_003/btnBuy/imgCurrencyIcon/Text: Gold", screen);
		Assert.Contains(Items + "Map_008/txtItemContent: 100 Gold\\n20000 Cash\\nCar : RX7", screen);

		Purchase(player, 3, "Cash Stack");
		Assert.Contains(Pop + "txt_dialog: Not Enough Gold", Screen(player));
		Tap(player, Pop + "btnYes", 1.2f);
		Assert.Equal(0f, Progress.Player_Cash);

		// Gold from rounds buys cash and a car.
		CT_GameManager.Instance.GiveGold(50f);
		Purchase(player, 3, "Cash Stack");
		Purchase(player, 6, "Blue Taxi");
		screen = Screen(player);
		Assert.DoesNotContain(Pop, screen);
		Assert.Equal(0f, Progress.Player_Gold);
		Assert.Equal(10000f, Progress.Player_Cash);
		Assert.Contains(3, Progress.OwnedCarIndex);
		Assert.Equal(UNLOCK_STATUS.CLAIMED, Progress.CarProgress_Status[3]);

		// Real money goes to billing, which answers unpaid.
		string printed = Printed(() =>
		{
			Purchase(player, 0, "Pile Of Gold");
			Assert.Contains(Pop + "txt_dialog: Purchase Failed", Screen(player));
			Tap(player, Pop + "btnYes", 1.2f);

			// The starter bundle tries a restore instead, which finds nothing and says nothing.
			Purchase(player, 8, "Gold License");
			Assert.DoesNotContain(Pop, Screen(player));
		});
		Assert.Contains("[IAPManager] purchase com.madtaxi.gold001: IAP_FAILED", printed);
		Assert.Contains("[IAPManager] purchase com.madtaxi.starter001: IAP_FAILED", printed);
		Assert.Contains("[TTIAP] restore found no item", printed);
		Assert.Equal(0f, Progress.Player_Gold);
		Assert.Equal(10000f, Progress.Player_Cash);
		Assert.False(Progress.is_restored_purchase);
		// The shop's billing callback is private: no event trigger or `call` reaches it.
		Assert.StartsWith("error:", player.Execute("call Canvas/Shop IAPCallback IAP_SUCCESS"));
		Assert.Equal(0f, Progress.Player_Gold);

		// Only a test's own call marks a product paid; then billing's success gives the contents.
		IAPManager.SetPaidForTest("com.madtaxi.gold001");
		Purchase(player, 0, "Pile Of Gold");
		Assert.Equal(50f, Progress.Player_Gold);
	}

	// ---- map selection ---------------------------------------------------------------------

	const string Maps = "Canvas/MapSelection/ListWindow/Content/";
	const string Details = "Canvas/MapSelection/Details/";

	[Fact]
	public void MapSelectionMarksLockedAndSelectedCities_ReputationUnlocksTheNext_PlayLoadsGamePlay()
	{
		var player = StartToMenu();
		Tap(player, Menu + "btnPlayToMap");
		string screen = Screen(player);
		Assert.Contains(Maps + "Map_000/btnMap/txtMapName: Jakarta", screen);
		Assert.Contains(Maps + "Map_000/img_selected/Text: Selected", screen);
		Assert.Contains(Maps + "Map_001/btnMap/txtMapName: Bandung", screen);
		Assert.Contains(Maps + "Map_001/img_locked/Text: Locked", screen);
		Assert.Contains(Maps + "Map_002/img_locked/Text: Locked", screen);
		Assert.Contains(Details + "txtCityName: Jakarta", screen);
		Assert.Contains(Details + "av_income/txtDetailValue: 20", screen);
		Assert.Contains(Details + "Population/Population_0/txtTitle: CITIZEN", screen);
		Assert.Contains(Details + "Population/Population_0/txtDetailValue: 40%", screen);
		Assert.Contains(Details + "PlayButton/btnPlay/Text: Play", screen);
		Assert.DoesNotContain(Details + "unlock_rep", screen);
		Ok(player, "call Canvas/MapSelection/Details GenerateSpecialPassenger");
		Assert.Contains(Details + "PSG_000/txtDetailValue: Diva Ayu", Screen(player));

		// A locked city shows what it takes, and no play button.
		Tap(player, Maps + "Map_001/btnMap");
		screen = Screen(player);
		Assert.Contains(Details + "txtCityName: Bandung", screen);
		Assert.Contains(Details + "unlock_rep/txtDetailValue: 150", screen);
		Assert.Contains(Maps + "Map_001/img_selected/Text: Selected", screen);
		Assert.DoesNotContain(Details + "PlayButton/btnPlay", screen);
		Tap(player, Maps + "Map_000/btnMap");
		Back(player);

		// Rounds bring reputation; the next city unlocks and the play button gets its badge.
		Assert.DoesNotContain("notif_map", Screen(player));
		CT_GameManager.Instance.AddGameResult(160f, 0, 0f);
		Tap(player, Menu + "btnSetting");
		Back(player);
		Assert.Contains(Menu + "btnPlayToMap/notif_map/Text: New", Screen(player));
		Tap(player, Menu + "btnPlayToMap");
		screen = Screen(player);
		Assert.DoesNotContain(Maps + "Map_001/img_locked", screen);
		Assert.Contains(Maps + "Map_002/img_locked/Text: Locked", screen);
		Tap(player, Maps + "Map_001/btnMap");
		Assert.Contains(Details + "PlayButton/btnPlay/Text: Play", Screen(player));
		Back(player);
		Assert.DoesNotContain("notif_map", Screen(player));

		// Play goes to the round in the chosen city.
		Tap(player, Menu + "btnPlayToMap");
		Tap(player, Details + "PlayButton/btnPlay", 1f);
		Assert.Equal("GAME_PLAY", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Progress.LastCityIndex);
	}

	// ---- settings --------------------------------------------------------------------------

	const string Set = "Canvas/Setting/";

	[Fact]
	public void SettingsTogglesAreKeptAndApplied_SupportLinks_RestorePurchase_CreditsScroll()
	{
		string data = GamePlayer.NewDataDir();
		var player = StartToMenu(data);
		Tap(player, Menu + "btnSetting");
		string screen = Screen(player);
		Assert.Contains(Set + "Title/txtSettingTitle: General Setting", screen);
		Assert.Contains(Set + "General/Row_Music/btnToggle_music/Text: On", screen);
		Assert.Contains(Set + "General/Row_Sound/btnToggle_sfx/Text: On", screen);
		Assert.Contains(Set + "General/Row_Shadow/btnToggle_shadow/Text: On", screen);
		Assert.Equal(LightShadows.Soft, Light.shadows);

		Tap(player, Set + "General/Row_Music/btnToggle_music");
		Tap(player, Set + "General/Row_Sound/btnToggle_sfx");
		Tap(player, Set + "General/Row_Shadow/btnToggle_shadow");
		screen = Screen(player);
		Assert.Contains(Set + "General/Row_Music/btnToggle_music/Text: Off", screen);
		Assert.Contains(Set + "General/Row_Sound/btnToggle_sfx/Text: Off", screen);
		Assert.Contains(Set + "General/Row_Shadow/btnToggle_shadow/Text: Off", screen);
		Assert.False(Progress.Setting_Music);
		Assert.False(Progress.Setting_SFX);
		Assert.False(Progress.Setting_Shadow);
		Assert.Equal("Directional Light get_shadows: None\n", player.Execute("call \"Directional Light\" get_shadows").Replace("\r", ""));

		// Play services: the connect toggle signs in, and only then the achievements row shows. The
		// sign-in sends every achievement reached while signed out; each leaves the list once unlocked.
		Assert.Contains(Set + "General/Row_PlayGames/btnToggle_connect/Text: Off", screen);
		Assert.DoesNotContain(Set + "General/Row_Achievement", screen);
		foreach (string id in new[] { "ach_first_passenger", "ach_transporter", "ach_reward_hunter" })
			GPGManager.Instance.GPGTriggerAchievement(id);
		Assert.Equal(3, CT_GameManager.Instance.LateGoogleAchievementsID.Count);
		string heard = Printed(() => Tap(player, Set + "General/Row_PlayGames/btnToggle_connect"));
		Assert.Equal(3, heard.Split('\n').Count(l => l.StartsWith("[PlayGames] unlock ach_") && !l.Contains("failed")));
		Assert.Empty(CT_GameManager.Instance.LateGoogleAchievementsID);
		screen = Screen(player);
		Assert.Contains(Set + "General/Row_PlayGames/btnToggle_connect/Text: On", screen);
		Assert.Contains(Set + "General/Row_Achievement/btnAchievement/Text: Achievements", screen);

		// Support: mail, rating page, other games, and a restore that finds nothing paid.
		Tap(player, Set + "Tabs/btnTab_Support");
		screen = Screen(player);
		Assert.Contains(Set + "Title/txtSettingTitle: Customer Support", screen);
		Assert.Contains(Set + "Support/btnContactUs/Text: Contact Us", screen);
		Assert.DoesNotContain(Set + "General", screen);
		Tap(player, Set + "Support/btnContactUs");
		Tap(player, Set + "Support/btnRateUs");
		Tap(player, Set + "Support/btnMoreGames");
		Assert.Equal(3, EnginePlayer.OpenedUrls.Count);
		Assert.StartsWith("mailto:support@gamestudio.example?subject=Crazy%20Traffic%20Taxi%20Customer%20Feedback&body=", EnginePlayer.OpenedUrls[0]);
		Assert.Equal(GameParam.Android_Store_Path, EnginePlayer.OpenedUrls[1]);
		Assert.Equal(GameParam.MoreGamesUrl, EnginePlayer.OpenedUrls[2]);
		Assert.Contains("[TTIAP] restore found no item", Printed(() => Tap(player, Set + "Support/btnRestorePurchase")));

		// Credits: a second's pause at the top, then they scroll down over 30 s, and start again.
		Tap(player, Set + "Tabs/btnTabCredits");
		screen = Screen(player);
		Assert.Contains(Set + "Title/txtSettingTitle: Credits", screen);
		Assert.Contains(Set + "Credits/Scroll/Content/txtCredits: TAXI\\n", screen);
		var content = (RectTransform)EnginePlayer.Find(Set + "Credits/Scroll/Content").transform;
		Assert.Equal(0f, content.anchoredPosition.y);
		player.Execute("wait 16.4");
		Assert.InRange(content.anchoredPosition.y, 700f, 800f);
		player.Execute("wait 15");
		Assert.Equal(1500f, content.anchoredPosition.y, 1f);
		player.Execute("wait 1.5");
		Assert.Equal(0f, content.anchoredPosition.y, 1f);
		// A drag in the second's pause at the top holds them where it leaves them.
		var credits = UnityEngine.Object.FindObjectOfType<CT_UIM_Settings_Credits>();
		Tap(player, Set + "Tabs/btnTab_Support");
		Tap(player, Set + "Tabs/btnTabCredits", 0.5f);
		credits.OnBeginDrag(null);
		content.anchoredPosition = new Vector2(0f, 300f);
		player.Execute("wait 1");
		Assert.Equal(300f, content.anchoredPosition.y);
		credits.OnEndDrag(null);

		// The settings are kept: after a restart they show and apply as left; the sent ids stay sent.
		Back(player);
		player = StartToMenu(data);
		Assert.Equal(LightShadows.None, Light.shadows);
		Assert.Empty(CT_GameManager.Instance.LateGoogleAchievementsID);
		Tap(player, Menu + "btnSetting");
		screen = Screen(player);
		Assert.Contains(Set + "General/Row_Music/btnToggle_music/Text: Off", screen);
		Assert.Contains(Set + "General/Row_Sound/btnToggle_sfx/Text: Off", screen);
		Assert.Contains(Set + "General/Row_Shadow/btnToggle_shadow/Text: Off", screen);
	}

	static Light Light { get { return UnityEngine.Object.FindObjectOfType<Light>(); } }

	/// <summary>What the game and the stand-ins print while action runs.</summary>
	static string Printed(Action action)
	{
		var console = new StringWriter();
		var stdout = Console.Out;
		Console.SetOut(console);
		try { action(); }
		finally { Console.SetOut(stdout); }
		return console.ToString();
	}

	// ---- free cash ------------------------------------------------------------------------

	/// <summary>Minutes of the clock pass while the menu is open; the menu counts them when it shows again.</summary>
	static void MinutesPass(GamePlayer player, double minutes)
	{
		Progress.LastTimeAppsOpen = DateTime.Parse(Progress.LastTimeAppsOpen).AddMinutes(-minutes).ToString();
		Tap(player, Menu + "btnSetting");
		Back(player);
	}

	/// <summary>Taps Free Cash, watches the video and returns the cash it paid.</summary>
	static float ClaimFreeCash(GamePlayer player)
	{
		float before = Progress.Player_Cash;
		Tap(player, Menu + "btnFreeCash");
		float paid = Progress.Player_Cash - before;
		Assert.InRange(paid, 5000f, 9900f);
		Assert.Equal(0f, paid % 100f);
		Assert.Contains(Pop + "txt_dialog: You Got " + paid + " Cash!!", Screen(player));
		Tap(player, Pop + "btnYes", 1.2f);
		Assert.DoesNotContain(Menu + "btnFreeCash", Screen(player));
		return paid;
	}

	[Fact]
	public void FreeCashShowsAfterItsCooldown_TheVideoPays5000To9900_CooldownsFollowTheTiers()
	{
		var player = StartToMenu();
		Assert.DoesNotContain(Menu + "btnFreeCash", Screen(player));
		Assert.Equal(300d, Progress.LeftTime, 1d);

		// Four minutes are not enough, however often the menu counts them, nor is a notification
		// still to come; five are.
		Ok(player, "call GameManager SaveNotifTime \"" + DateTime.Now.AddHours(1) + "\"");
		MinutesPass(player, 2);
		MinutesPass(player, 2);
		Assert.DoesNotContain(Menu + "btnFreeCash", Screen(player));
		MinutesPass(player, 1.1);
		Assert.Contains(Menu + "btnFreeCash/Text: Free Cash", Screen(player));

		float paid = ClaimFreeCash(player);
		Assert.Contains("Canvas/Profile/StatusBar/btnStatusCash/txtCash: " + paid, Screen(player));
		Assert.Equal(1, Progress.TotalClaimFreeCash);

		// By claims made so far: 5, 15, 20, 30, then 40 minutes.
		foreach (double minutes in new double[] { 5, 15, 20, 30 })
		{
			Assert.Equal(minutes * 60d, Progress.LeftTime, 1d);
			MinutesPass(player, minutes + 0.1);
			Tap(player, Menu + "btnFreeCash");
			Tap(player, Pop + "btnYes", 1.2f);
		}
		Assert.Equal(5, Progress.TotalClaimFreeCash);
		Assert.Equal(40 * 60d, Progress.LeftTime, 1d);
	}

	// ---- badges and news ------------------------------------------------------------------

	[Fact]
	public void MenuBadgesShowWhatIsNew_TheNewsTickerSlidesWrapsAndPausesWhileHidden()
	{
		var player = StartToMenu();
		string screen = Screen(player);
		// A new player's cars are new; nothing else is yet.
		Assert.Contains(Menu + "btnShop_Car/notif_carshop/Text: New", screen);
		Assert.DoesNotContain("notif_achievement", screen);
		Assert.DoesNotContain("notif_kadosaku", screen);
		Assert.DoesNotContain("notif_map", screen);
		Assert.DoesNotContain("notif_iap", screen);
		Tap(player, Menu + "btnShop_Car");
		Back(player);
		Assert.DoesNotContain("notif_carshop", Screen(player));

		// An achievement to claim (the first sign-in) until it is claimed.
		Tap(player, "Canvas/Profile/StatusBar/btnStatusKado", 1.6f);
		Tap(player, Menu + "btnSetting");
		Back(player);
		Assert.Contains(Menu + "btnAchievement/notif_achievement/Text: New", Screen(player));
		Tap(player, Menu + "btnAchievement");
		Tap(player, Hunter + "btnClaim", 0.3f);
		Tap(player, Pop + "btnYes", 1.2f);
		Back(player);
		Assert.DoesNotContain("notif_achievement", Screen(player));

		// A new day brings the rewards badge, until the rewards page is opened.
		Progress.lastSessionDate = DateTime.Now.Date.AddDays(-1).ToString();
		Tap(player, Menu + "btnSetting");
		Back(player);
		Assert.Contains(Menu + "btnKadosaku/notif_kadosaku/Text: New", Screen(player));
		Tap(player, Menu + "btnKadosaku", 1.6f);
		Assert.True(OnMainMenu(player));
		Assert.DoesNotContain("notif_kadosaku", Screen(player));

		// The ticker: four tips, each slot moving one slot left every 4 s.
		const string Ticker = "Canvas/NewsLine/Ticker/";
		var news = UnityEngine.Object.FindObjectOfType<CT_UIM_NewsLine>();
		var slots = Enumerable.Range(0, 4).Select(i => (RectTransform)EnginePlayer.Find(Ticker + "News_" + i).transform).ToArray();
		screen = Screen(player);
		for (int i = 0; i < 4; i++)
			Assert.Contains(news.NewsList, tip => screen.Contains(Ticker + "News_" + i + "/txtNews: " + tip));
		float[] before = slots.Select(r => r.anchoredPosition.x).ToArray();
		player.Execute("wait 1");
		Assert.Equal(4, slots.Where((r, i) => r.anchoredPosition.x != before[i]).Count());

		// Hidden with the achievements view, it stands still; back on the menu it moves on.
		Tap(player, Menu + "btnAchievement");
		Assert.DoesNotContain(Ticker, Screen(player));
		before = slots.Select(r => r.anchoredPosition.x).ToArray();
		player.Execute("wait 2");
		Assert.Equal(before, slots.Select(r => r.anchoredPosition.x).ToArray());
		Back(player);
		Assert.Contains(Ticker + "News_1/txtNews: ", Screen(player));

		// Within 4 s one slot passes the left edge and comes round at the far end with a new tip.
		before = slots.Select(r => r.anchoredPosition.x).ToArray();
		player.Execute("wait 4.1");
		int wrapped = Enumerable.Range(0, 4).Single(i => slots[i].anchoredPosition.x > before[i]);
		Assert.True(slots[wrapped].anchoredPosition.x > 600f);
		screen = Screen(player);
		Assert.Contains(news.NewsList, tip => screen.Contains(Ticker + "News_" + wrapped + "/txtNews: " + tip));
	}

	// ---- tutorial -------------------------------------------------------------------------

	[Fact]
	public void TheRewardsTutorialRunsInTheMenuAfterTheFirstRound_AndMovesTheStateToFreePlay()
	{
		string data = GamePlayer.NewDataDir();
		const string Tut = "Canvas/Tutorial/";
		var player = StartToMenu(data, "FIRST_KADOSAKU");
		string screen = Screen(player);
		Assert.Contains(Tut + "Dialog/Msg/txtMsg: Welcome back, driver!", screen);
		Assert.Contains(Tut + "Dialog/btnNext/Text: Next", screen);
		Assert.DoesNotContain(Tut + "TutRewardsButton/Highlight", screen);
		Assert.Equal(0f, Time.timeScale);
		Assert.True(CT_GameManager.Instance.isTutorial);

		// Next pages on; the second message points at the rewards button.
		Tap(player, Tut + "Dialog/btnNext");
		screen = Screen(player);
		Assert.Contains(Tut + "Dialog/Msg/txtMsg: Tap Rewards to see what your points can get you.", screen);
		Assert.Contains(Tut + "TutRewardsButton/Highlight/btnTutorial/Text: Rewards", screen);

		// The back key pages on too, and does not ask to exit meanwhile.
		Back(player);
		screen = Screen(player);
		Assert.Contains(Tut + "Dialog/Msg/txtMsg: Sign in to the rewards platform", screen);
		Assert.DoesNotContain(Pop, screen);
		Assert.Equal(GAME_PROGRESS_STATE.FIRST_KADOSAKU, Progress.Game_State);

		Tap(player, Tut + "Dialog/btnNext");
		screen = Screen(player);
		Assert.DoesNotContain(Tut, screen);
		Assert.Equal(GAME_PROGRESS_STATE.FREE_PLAY, Progress.Game_State);
		Assert.False(CT_GameManager.Instance.isTutorial);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(OnMainMenu(player));

		// The menu works as usual, and the tutorial does not come back: the back key asks to exit
		// and closes the dialog again, which resumes time once it has gone.
		Back(player);
		Assert.Contains(Pop + "txt_dialog: Do You Want To Exit The Game?", Screen(player));
		Ok(player, "key Escape");
		Ok(player, "wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Ok(player, "wait 0.7");
		Assert.Equal(1f, Time.timeScale);
		Tap(player, Menu + "btnShop_Car");
		Back(player);
		Assert.True(OnMainMenu(player));
		player = StartToMenu(data);
		Assert.DoesNotContain(Tut, Screen(player));
		Assert.Equal(GAME_PROGRESS_STATE.FREE_PLAY, Progress.Game_State);
	}

	// ---- audio ----------------------------------------------------------------------------

	/// <summary>What the audio output gets while command runs.</summary>
	static string Heard(GamePlayer player, string command, float wait = 0.6f)
	{
		return string.Join("\n", Printed(() => Tap(player, command, wait)).Split('\n').Where(l => l.StartsWith("[Audio]")));
	}

	[Fact]
	public void MenuMusicAndButtonSoundsHonourTheSettings()
	{
		string data = GamePlayer.NewDataDir();
		var player = StartToMenu(data);
		Assert.Equal("MainMenu", AudioController.MusicPlaying);
		Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
		Assert.Contains("[Audio] play ButtonClick01 (SFX volume 1)", Heard(player, Menu + "btnSetting"));

		// Sound off: clicks go on at volume 0; music off: the menu music goes on silently.
		Tap(player, Set + "General/Row_Sound/btnToggle_sfx");
		Tap(player, Set + "General/Row_Music/btnToggle_music");
		Assert.Equal(0f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal("MainMenu", AudioController.MusicPlaying);
		string heard = Heard(player, Set + "Tabs/btnTab_Support");
		Assert.Contains("[Audio] play ButtonClick01 (SFX volume 0)", heard);
		Assert.DoesNotContain("SFX volume 1", heard);
		Assert.Contains("[Audio] play ButtonClick01 (SFX volume 0)", Heard(player, "Canvas/BackButton/btnBack"));

		// After a restart the menu music starts at the kept volume.
		Assert.Contains("[Audio] music MainMenu (Music volume 0)", Printed(() => player = StartToMenu(data)));
		Assert.Contains("[Audio] play ButtonClick01 (SFX volume 0)", Heard(player, Menu + "btnSetting"));

		// Both back on.
		Tap(player, Set + "General/Row_Music/btnToggle_music");
		Tap(player, Set + "General/Row_Sound/btnToggle_sfx");
		Assert.Contains("[Audio] play ButtonClick01 (SFX volume 1)", Heard(player, Set + "Tabs/btnTab_Support"));
		Assert.Equal(1f, AudioController.GetCategoryVolume("Music"));
		Assert.Equal("MainMenu", AudioController.MusicPlaying);
	}
}
