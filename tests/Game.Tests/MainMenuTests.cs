using System;
using System.IO;
using System.Linq;
using KadoSaku.Api;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// The main menu's jobs (2-12, 17), each through the scenes the player builds: taps, the back key,
/// waits, and `screen` to read what the menu shows.
/// </summary>
public class MainMenuTests
{
	const string Agree = "tap Canvas/Disclaimer/Window/BtnAgree";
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

	/// <summary>Runs a command that reports nothing (a tap, a key, a call without result).</summary>
	static void Ok(GamePlayer player, string command)
	{
		Assert.Equal("", player.Execute(command));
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

	// ---- 3 navigation ------------------------------------------------------------------------

	[Fact]
	public void Job03_EachMenuButtonOpensItsView_BackAndEscapeReturn_BackOnTheMenuAsksToExit()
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

		// The rewards page is the platform's own; when it closes the menu is back.
		Tap(player, Menu + "btnKadosaku", 0.2f);
		Assert.Contains("Canvas/Rewards/Panel/Text: KadoSaku Rewards", Screen(player));
		player.Execute("wait 1.5");
		Assert.DoesNotContain("Canvas/Rewards/Panel", Screen(player));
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

	// ---- 4 status bar ------------------------------------------------------------------------

	[Fact]
	public void Job04_StatusBarShowsCashGoldReputation_RewardsPointsShowLoginUntilSignedIn()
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

		// The rewards points sign in to the platform, which then answers the player's credits.
		KS.User.SetCreditsForTest(120);
		Tap(player, Bar + "btnStatusKado", 0.2f);
		Assert.True(FentazaPlatformManager.Instance.IsLoginPlatform);
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: 120", Screen(player));
		player.Execute("wait 1.5");
		Assert.True(OnMainMenu(player));
		Assert.Contains(Bar + "btnStatusKado/txtKadoPoint: 120", Screen(player));
	}
}
