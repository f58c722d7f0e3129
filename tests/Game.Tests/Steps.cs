using Xunit;

/// <summary>
/// What several test files do with the player (brought in with `using static Steps;`): the
/// disclaimer's agree tap, the debug overlay's path, a start on a new data folder and a command
/// that reports nothing.
/// </summary>
static class Steps
{
	public const string Agree = "tap Canvas/Disclaimer/Window/BtnAgree";
	public const string Overlay = "GameManager/DebugCanvas/DebugOverlay";

	/// <summary>A program start (seed 1) on a new data folder: a new install, in the splash.</summary>
	public static GamePlayer NewInstall()
	{
		var player = new GamePlayer();
		player.Start(1, GamePlayer.NewDataDir());
		return player;
	}

	/// <summary>Runs a command that reports nothing (a tap, a key, a wait, a call without result).</summary>
	public static void Ok(GamePlayer player, string command)
	{
		Assert.Equal("", player.Execute(command));
	}
}
