using UnityEngine.SceneManagement;
using Xunit;
using static Steps;

/// <summary>
/// The car unlock rules that the car shop test in MainMenuTests does not reach: a map reached unlocks
/// its car, too few cars owned do not; and what each rule says it takes.
/// </summary>
public class DatabaseTests
{
	[Fact]
	public void CarUnlock_AMapReachedUnlocks_TooFewCarsOwnedDoNot_EachRuleSaysWhatItTakes()
	{
		// A round's 150 reputation before the menu, which rebuilds the statuses: Bandung (city 1) is
		// reached, so RX7 (UNLOCK_MAP 1) is unlocked; one car owned keeps Blue Taxi (OWN_CAR 2) locked.
		var player = NewInstall();
		Ok(player, "wait 3.2");
		Ok(player, "call GameManager SetGameState FREE_PLAY");
		Ok(player, "call GameManager AddGameResult 150 0 0");
		Ok(player, Agree);
		Ok(player, "wait 4.5");
		Assert.Equal("MAIN_MENU", SceneManager.GetActiveScene().name);
		var gm = CT_GameManager.Instance;
		Assert.Equal(UNLOCK_STATUS.LOCKED, gm.PlayerProgress.CarProgress_Status[3]);
		Assert.Equal(UNLOCK_STATUS.UNLOCKED, gm.PlayerProgress.CarProgress_Status[4]);

		Assert.Equal("Get 100Reps To Unlock This Car", gm.GetUnlockMethod(2));
		Assert.Equal("Own 2Cars To Unlock This Car", gm.GetUnlockMethod(3));
		Assert.Equal("Unlock Map Bali To Unlock This Car", gm.GetUnlockMethod(5));
	}
}
