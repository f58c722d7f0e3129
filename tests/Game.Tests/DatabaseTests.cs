using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Issue 6: CT_GameManager starts on the shipped data (001_part/Data) in the scene the player
/// builds; the numbers below are worked out by hand from CityData.json and CarSetting.json.
/// </summary>
public class DatabaseTests
{
	const UNLOCK_STATUS L = UNLOCK_STATUS.LOCKED, U = UNLOCK_STATUS.UNLOCKED, C = UNLOCK_STATUS.CLAIMED;

	[Fact]
	public void Issue06_GameManagerStartsOnShippedData_NewPlayerThenSavedProgress_FareAndUnlockRules()
	{
		string data = GamePlayer.NewDataDir();
		var player = new GamePlayer();
		player.Start(1, data);
		player.Execute("wait 0.1");
		var gm = CT_GameManager.Instance;

		// A new player: the default progress, car statuses from each car's unlock rule at 0 reputation
		// and one owned car: Angkot owned; Bajaj MIN_REP 0 met; White Taxi MIN_REP 100, Blue Taxi
		// OWN_CAR 2, RX7 UNLOCK_MAP 1 and Cefrio UNLOCK_MAP 2 not.
		Assert.Equal(new[] { "Jakarta", "Bandung", "Bali" }, gm.Map_Database.CityData.Select(c => c.MapName));
		Assert.Equal(GAME_PROGRESS_STATE.NEW_GAME, gm.PlayerProgress.Game_State);
		Assert.Equal(new[] { 0 }, gm.PlayerProgress.OwnedCarIndex);
		Assert.Equal("ANGKOT_OREN", gm.GetCurrentCarName);
		Assert.Equal(new[] { C, U, L, L, L, L }, gm.PlayerProgress.CarProgress_Status);
		Assert.Equal("Unlock Map Bandung To Unlock This Car", gm.GetUnlockMethod(4));

		// A drop-off leg of 50 units in Bandung for a tourist at combo 0 (urgency 1), as the mission
		// controller builds it: 50 x FARE_CONSTANT 0.1 x Base_Cash 30 x TOURIST fare 1.5 = 225.
		// In Jakarta an employee over the same leg: 50 x 0.1 x 20 x 1.2 = 120.
		var bandung = gm.Map_Database.CityData[1];
		var leg = new CT_Mission(Vector3.zero, new Vector3(30f, 0f, 40f), 0, PASSENGER_TYPE.TOURIST,
			PASSENGER_GENDER.MALE, bandung, MISSION_TYPE.DROP_OFF, 1f);
		Assert.Equal(225f, leg.missionFare, 3);
		Assert.Equal(120f, gm.Map_Database.CityData[0].GetDesignatedFare(PASSENGER_TYPE.EMPLOYEE, 50f), 3);

		// Progress earned and saved: past the disclaimer and the first round, 150 reputation, the
		// Bajaj bought with its 5000 cash.
		gm.PlayerProgress.is_new_data = false;
		gm.SetGameState(GAME_PROGRESS_STATE.FREE_PLAY);
		gm.GiveReputation(150f);
		gm.GiveCash(5000f);
		gm.BuyCar(1);
		gm.SavePlayerProgress();

		// A fresh start on the same folder reads it back as saved (statuses not yet rebuilt).
		player.Start(1, data);
		player.Execute("wait 0.1");
		gm = CT_GameManager.Instance;
		Assert.Equal(150f, gm.PlayerProgress.Player_Reputation);
		Assert.Equal(0f, gm.PlayerProgress.Player_Cash);
		Assert.Equal(new[] { 0, 1 }, gm.PlayerProgress.OwnedCarIndex);
		Assert.Equal("BAJAJ", gm.GetCurrentCarName);
		Assert.Equal(new[] { C, C, L, L, L, L }, gm.PlayerProgress.CarProgress_Status);

		// The returning player lands in the main menu, which rebuilds the statuses: MIN_REP 100,
		// OWN_CAR 2 and UNLOCK_MAP 1 (Bandung at 150) are met, UNLOCK_MAP 2 (Bali at 600) is not.
		player.Execute("wait 3.2");
		player.Execute("wait 4");
		Assert.Equal("MAIN_MENU", SceneManager.GetActiveScene().name);
		Assert.Equal(new[] { C, C, U, U, U, L }, gm.PlayerProgress.CarProgress_Status);
	}
}
