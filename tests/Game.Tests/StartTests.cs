using System.Linq;
using Fentaza.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;
using static Steps;

/// <summary>A first and a returning start, and analytics events, through the scenes the player builds.</summary>
public class StartTests
{
	[Fact]
	public void NewPlayerAgreesAndLandsInGamePlay_ReturningPlayerLandsInMainMenu()
	{
		string data = GamePlayer.NewDataDir();
		var player = new GamePlayer();

		player.Start(1, data);
		player.Execute("wait 3.2");
		Assert.Contains("Canvas/Disclaimer/Window/Title: Disclaimer", player.Execute("screen"));
		Assert.Equal("", player.Execute(Agree));
		Assert.Equal("PLATFORM_SPLASH", SceneManager.GetActiveScene().name);
		player.Execute("wait 4");
		Assert.Equal("GAME_PLAY", SceneManager.GetActiveScene().name);

		// What the first round leaves in the saved progress: the game is past NEW_GAME.
		player.Execute("call GameManager SetGameState FREE_PLAY");
		player.Execute("call GameManager SavePlayerProgress");

		player.Start(1, data);
		player.Execute("wait 3.2");
		Assert.Equal("PLATFORM_SPLASH", SceneManager.GetActiveScene().name);
		Assert.DoesNotContain("Disclaimer", player.Execute("screen"));
		player.Execute("wait 4");
		Assert.Equal("MAIN_MENU", SceneManager.GetActiveScene().name);
	}

	[Fact]
	public void EventsAfterATapReachTheAnalyticsServiceAndTheDebugOverlay()
	{
		var player = NewInstall();
		player.Execute("wait 3.2");
		var service = (AnalyticsServiceStandIn)Object.FindObjectOfType<CT_AnalyticsManager>().Service;

		// The test's own call: what the cheat enabler raises in a development build only; then the
		// overlay's list button.
		CT_Event.ShowDebugView();
		Assert.Equal("", player.Execute("tap " + Overlay + "/layer_debug_settings/btnShowAnalytic"));

		// Agreeing leads the platform splash to push two events without data.
		player.Execute(Agree);
		player.Execute("wait 4");

		Assert.Equal(new[] { "T01_USER_IDENTIFIER", "T03_START_PLAY" }, service.Events.Select(e => e.Name));
		string screen = player.Execute("screen");
		Assert.Contains(Overlay + "/layer_debug_analytic/txt1: <color=magenta>T01_USER_IDENTIFIER</color>\\n", screen);
		Assert.Contains(Overlay + "/layer_debug_analytic/txt2: <color=magenta>T03_START_PLAY</color>\\n", screen);
	}
}
