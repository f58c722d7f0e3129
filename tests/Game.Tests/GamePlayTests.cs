using System.Linq;
using Fentaza.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using static Steps;

/// <summary>
/// The first-round tutorial, a round, pause, result and achievements in play, through the
/// GAME_PLAY scene the player builds. A new player lands there from the splash; the course
/// (Scene_GamePlay) has the pickup 30 units ahead of the car and the drop area 40 beyond it.
/// </summary>
public class GamePlayTests
{
	const string Next = "tap Canvas/Tutorial/Dialog/BtnNext";
	const string View = "Canvas/GameUI/GameView";
	const string Pause = "Canvas/GameUI/PauseWindow";
	const string Result = "Canvas/GameUI/Result";

	/// <summary>A new install: agree to the disclaimer and land in GAME_PLAY's first round.</summary>
	static GamePlayer NewPlayer()
	{
		var player = NewInstall();
		player.Execute("wait 3.2");
		player.Execute(Agree);
		player.Execute("wait 4");
		Assert.Equal("GAME_PLAY", SceneManager.GetActiveScene().name);
		return player;
	}

	/// <summary>A new player's first round with its three tutorial pages read: the car is off.</summary>
	static GamePlayer Driving()
	{
		var player = NewPlayer();
		for (int i = 0; i < 3; i++) { player.Execute(Next); player.Execute("wait 0.6"); }
		return player;
	}

	static CT_Controller Round => CT_Controller.Instance;
	static Transform Car => CT_Controller.Instance.mMotor.transform;
	static DH_PlayerProgress Progress => CT_GameManager.Instance.PlayerProgress;

	static AnalyticsServiceStandIn Analytics =>
		(AnalyticsServiceStandIn)Object.FindObjectOfType<CT_AnalyticsManager>().Service;

	static string Line(string screen, string path) =>
		screen.Split('\n').Select(l => l.TrimEnd('\r')).FirstOrDefault(l => l.StartsWith(path + ": "))?.Substring(path.Length + 2);

	[Fact]
	public void NewPlayerGetsTheFirstInstallTutorialWhichFreezesPlayUntilItsLastPage()
	{
		var player = NewPlayer();
		Assert.Equal(GAME_PROGRESS_STATE.FIRST_INSTALL, Progress.Game_State);
		Assert.Equal("Welcome, driver! Your taxi drives itself.", Line(player.Execute("screen"), "Canvas/Tutorial/Dialog/Message"));

		// Frozen: the car waits and Escape turns the page instead of pausing.
		player.Execute("wait 2");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal(0f, Car.position.z, 3);
		player.Execute("key Escape");
		player.Execute("wait 0.6");
		string screen = player.Execute("screen");
		Assert.Equal("Hold the left or right side of the screen to steer.", Line(screen, "Canvas/Tutorial/Dialog/Message"));
		Assert.Equal("Hold to steer", Line(screen, "Canvas/Tutorial/Step_01/DriveButton/Hint/BtnSteer/Text"));
		Assert.Equal(GAME_UI_STATE.GAME_VIEW, Object.FindObjectOfType<CT_UI_Game_Controller>().CurrentView);

		// A tap within the half-second wait is ignored; the last page ends the tutorial.
		player.Execute(Next);
		player.Execute(Next);
		player.Execute("wait 0.6");
		Assert.StartsWith("Pick up passengers", Line(player.Execute("screen"), "Canvas/Tutorial/Dialog/Message"));
		player.Execute(Next);
		player.Execute("wait 1");
		Assert.Equal(GAME_PROGRESS_STATE.FIRST_KADOSAKU, Progress.Game_State);
		Assert.Equal(1f, Time.timeScale);
		Assert.True(Car.position.z > 1f);
		Assert.Null(Line(player.Execute("screen"), "Canvas/Tutorial/Dialog/Message"));

		// Ended, the tutorial leaves Escape alone: pressed again as the pause opens, play stays frozen.
		player.Execute("tap " + View + "/Pause/BtnPause");
		player.Execute("wait 0.1");
		player.Execute("key Escape");
		player.Execute("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("PAUSED", Line(player.Execute("screen"), Pause + "/Window/Title"));

		// A fader shown again while it fades out stays shown.
		player.Execute("call Canvas/Tutorial/Bg ShowThis");
		player.Execute("wait 0.5");
		player.Execute("call Canvas/Tutorial/Bg HideThis");
		player.Execute("call Canvas/Tutorial/Bg ShowThis");
		player.Execute("wait 0.5");
		Assert.True(EnginePlayer.Find("Canvas/Tutorial/Bg").activeSelf);
	}

	[Fact]
	public void ARoundDrivesAPickupAndADropOffLegThenTheTimerEndsIt()
	{
		var player = Driving();
		var mission = Round.ControllerMission;
		var city = CT_GameManager.Instance.GetCurrentMapData;
		int Progressed(ACHIEVEMENT_LIST a) => Progress.Achievement_Progress[(int)a];
		int Meshes(float z) => Object.FindObjectOfType<MC_BuildingObjectHolder>().BuildingsOnMap
			.Single(b => b.transform.position == new Vector3(Scene_GamePlay.Avenue - 5f, 0f, z)).transform.childCount;

		// The car's map scanner has brought in the building beside it (not the one at z 30) and the
		// first road piece, whose spawn point put a car in its lane and one in the oncoming lane.
		player.Execute("wait 0.1");
		Assert.Equal((1, 0), (Meshes(0f), Meshes(30f)));
		var traffic = Object.FindObjectOfType<CT_TrafficSpawnPoint>().TrafficCarList;
		Assert.Equal(2, traffic.Count);
		var oncoming = traffic[1].gameObject;
		Assert.Equal(Scene_GamePlay.Avenue + 1.6f, oncoming.transform.position.x, 3);

		// Straight ahead: road cash and gold, the oncoming car brushing past and dropped once the
		// scanner has left it behind, the slow car rear-ended, the passenger picked up at the base
		// fare; the building at the start is pooled, the one at z 30 brought in, the cash aside dropped.
		player.Execute("wait 2.3");
		Assert.False(oncoming.activeSelf);
		player.Execute("wait 2.2");
		Assert.Equal((0, 1), (Meshes(0f), Meshes(30f)));
		Assert.False(EnginePlayer.Find("Road/Cash Aside").activeSelf);
		Assert.Equal(MISSION_TYPE.RECEIVE_CUSTOMER, mission.CompletedMission[0]._mission_type);
		Assert.Equal(city.Base_Cash, mission.CompletedMission[0].missionFare);
		Assert.Equal(1f, mission.Collected_Gold);
		Assert.Equal(city.GetCashFromRoad + city.GetSwagBonus(), mission.Collected_Cash);
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Adrenaline_Pump));
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Reckless_Driver));

		// The drop-off leg pays the city's fare at urgency 1 (no combo yet): the car took the passenger
		// at z 26.954 (its front met the pickup spot's box at z 28), 43.046 from the drop area at z 70,
		// and seed 1 drew an EMPLOYEE (fare 1.2): 43.046 × FARE_CONSTANT 0.1 × Jakarta's Base_Cash 20
		// × 1.2 × 1 = 103.31. The next pickup leg runs at combo 1.
		player.Execute("wait 5");
		Assert.Equal(2, mission.CompletedMission.Count);
		var drop = mission.CompletedMission[1];
		Assert.Equal(MISSION_TYPE.DROP_OFF, drop._mission_type);
		Assert.Equal(1f, drop.urgency_level);
		Assert.Equal(103.31, drop.missionFare, 2);
		Assert.Equal(1.2f, mission.current_mission.urgency_level, 3);
		// With no drop area in range, the locations take any of them.
		var locations = Object.FindObjectOfType<CT_Locations>();
		Assert.Contains(locations.GetRandomDropAreaPostInRange(Car.position, 1000f, 2000f), locations.DropOffLocations.Select(d => d.position));
		Assert.Equal((mission.GetTotalMissionReward + mission.Collected_Cash + mission.GetTotalBonus_RemainingTime).ToString("F0"),
			Line(player.Execute("screen"), View + "/Fare/Total"));

		// Steering right turns the car while the zone is held.
		player.Execute("call " + View + "/Input/Right OnRight_Down");
		player.Execute("wait 0.5");
		player.Execute("call " + View + "/Input/Right OnRight_Up");
		float heading = Car.eulerAngles.y;
		Assert.InRange(heading, 10f, 90f);

		// NOS still cools down from the round's start; a boost now boosts and restarts it from full.
		var cooldown = EnginePlayer.Find(View + "/Boost/BtnNos/Cooldown").GetComponent<Image>();
		Assert.True(cooldown.gameObject.activeSelf);
		player.Execute("tap " + View + "/Boost/BtnNos");
		player.Execute("wait 0.1");
		Assert.True(Round.IS_NOS);
		Assert.InRange(cooldown.fillAmount, 0.95f, 1f);

		// The pickup leg behind the car runs out of time: game over and the result.
		player.Execute("wait 16");
		Assert.False(Round.isGameStarted);
		Assert.Equal(GAME_UI_STATE.GAME_RESULT, Object.FindObjectOfType<CT_UI_Game_Controller>().CurrentView);
		player.Execute("wait 2.5");
		var end = Analytics.Events.Last(e => e.Name == "T02_END_PLAY");
		Assert.Equal("GAME_OVER", end.Data["type"]);
	}

	[Fact]
	public void PauseTogglesSettingsResumesAfterA321CountAndQuitEndsTheRoundAsQuit()
	{
		var player = Driving();
		player.Execute("wait 1");
		player.Execute("tap " + View + "/Pause/BtnPause");
		player.Execute("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		float z = Car.position.z;
		string screen = player.Execute("screen");
		Assert.Equal("PAUSED", Line(screen, Pause + "/Window/Title"));
		foreach (var toggle in new[] { "Music", "Sound", "Shadow" })
			Assert.Equal("On", Line(screen, Pause + "/Window/" + toggle + "/Toggle/State"));

		player.Execute("tap " + Pause + "/Window/Music/Toggle");
		Assert.Equal("Off", Line(player.Execute("screen"), Pause + "/Window/Music/Toggle/State"));
		Assert.False(Progress.Setting_Music);
		// The Shadow toggle reaches the round's light.
		player.Execute("tap " + Pause + "/Window/Shadow/Toggle");
		Assert.Equal(LightShadows.None, Object.FindObjectOfType<Light>().shadows);
		player.Execute("wait 1");
		Assert.Equal(z, Car.position.z);

		// Resume counts 3, 2, 1 in real time with the game still frozen, then play goes on.
		player.Execute("tap " + Pause + "/Window/BtnResume");
		player.Execute("wait 0.1");
		Assert.Equal("3", Line(player.Execute("screen"), Pause + "/CountDown"));
		player.Execute("wait 1");
		Assert.Equal("2", Line(player.Execute("screen"), Pause + "/CountDown"));
		player.Execute("wait 1");
		Assert.Equal("1", Line(player.Execute("screen"), Pause + "/CountDown"));
		Assert.Equal(0f, Time.timeScale);
		player.Execute("wait 1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Null(Line(player.Execute("screen"), Pause + "/CountDown"));
		player.Execute("wait 0.5");
		Assert.True(Car.position.z > z);

		// Escape pauses too, with the setting kept; Quit ends the round as QUIT.
		player.Execute("key Escape");
		player.Execute("wait 0.5");
		Assert.Equal(0f, Time.timeScale);
		Assert.Equal("Off", Line(player.Execute("screen"), Pause + "/Window/Music/Toggle/State"));
		player.Execute("tap " + Pause + "/Window/BtnQuit");
		player.Execute("wait 2.5");
		Assert.False(Round.isGameStarted);
		Assert.Equal(GAME_UI_STATE.GAME_RESULT, Object.FindObjectOfType<CT_UI_Game_Controller>().CurrentView);
		Assert.Null(Line(player.Execute("screen"), Pause + "/Window/Title"));
		Assert.Equal("QUIT", Analytics.Events.Last(e => e.Name == "T02_END_PLAY").Data["type"]);

		// The empty view hides the result at once, the double button with the rest.
		Assert.True(EnginePlayer.Find(Result + "/DoubleButton").activeSelf);
		player.Execute("call Canvas/GameUI OnGoToView GAME_EMPTY");
		Assert.False(EnginePlayer.Find(Result + "/DoubleButton").activeSelf);
	}

	static void QuitToResult(GamePlayer player)
	{
		player.Execute("tap " + View + "/Pause/BtnPause");
		player.Execute("wait 0.5");
		player.Execute("tap " + Pause + "/Window/BtnQuit");
		player.Execute("wait 2.5");
	}

	static int ReplayAds => Analytics.Events.Count(e => e.Name == "T07_VIDEO_ADS"
		&& (string)e.Data["source"] == "REPLAY_INTERSTITIAL" && (string)e.Data["state"] == "COMPLETE");

	[Fact]
	public void ResultShowsTheTotals_DoublesOnce_Shares_CommitsOnce_AndShowsAnInterstitialOnReplay()
	{
		var player = Driving();
		player.Execute("wait 9.5");
		var mission = Round.ControllerMission;
		Assert.Equal(1, mission.GetTotalMission);
		QuitToResult(player);

		int cash = mission.GetTotalMissionReward + (int)mission.Collected_Cash + mission.GetTotalBonus_RemainingTime;
		int rep = mission.GetTotalRep;
		string screen = player.Execute("screen");
		Assert.Equal("1", Line(screen, Result + "/Missions/Passengers/Value"));
		Assert.Equal(cash.ToString(), Line(screen, Result + "/Missions/Cash/Value"));
		Assert.Equal(((int)mission.Collected_Gold).ToString(), Line(screen, Result + "/Missions/Gold/Value"));
		Assert.Equal(mission.GetTotalKadoPoint.ToString(), Line(screen, Result + "/Missions/KadoPoint/Value"));
		Assert.Equal(rep.ToString(), Line(screen, Result + "/Missions/Reputation/Value"));

		// A rewarded video doubles cash and reputation, once.
		player.Execute("tap " + Result + "/DoubleButton/BtnDoubleCash");
		player.Execute("wait 0.1");
		screen = player.Execute("screen");
		Assert.Equal((cash * 2).ToString(), Line(screen, Result + "/Missions/Cash/Value"));
		Assert.Equal((rep * 2).ToString(), Line(screen, Result + "/Missions/Reputation/Value"));
		Assert.Equal("All your rewards is doubled!!", Line(screen, "Canvas/PopWindow/Window/Message"));
		Assert.Equal(0f, Time.timeScale);
		player.Execute("tap Canvas/PopWindow/Window/BtnYes");
		player.Execute("wait 1.1");
		Assert.Equal(1f, Time.timeScale);
		Assert.Contains("is not active", player.Execute("tap " + Result + "/DoubleButton/BtnDoubleCash"));

		player.Execute("tap " + Result + "/ShareButtons/BtnShareFB");
		player.Execute("wait 0.1");
		Assert.Equal("SHARE IS SUCCEED", Line(player.Execute("screen"), "Canvas/PopWindow/Window/Message"));
		Assert.Equal("FB", Analytics.Events.Last(e => e.Name == "T08_SHARE").Data["type"]);
		player.Execute("tap Canvas/PopWindow/Window/BtnYes");

		// Retry commits the doubled result and the round's road gold once, however often it is
		// tapped, and starts a round.
		player.Execute("tap " + Result + "/RetryButton/BtnRetry");
		player.Execute("tap " + Result + "/RetryButton/BtnRetry");
		Assert.Equal(cash * 2, Progress.Player_Cash);
		Assert.Equal(rep * 2, Progress.Player_Reputation);
		Assert.Equal(1f, Progress.Player_Gold);
		player.Execute("wait 3.5");
		Assert.True(Round.isGameStarted);
		Assert.Equal(1f, Time.timeScale);
		Assert.Equal(0, ReplayAds);

		// The second replay waits for an interstitial.
		player.Execute("wait 1");
		QuitToResult(player);
		player.Execute("tap " + Result + "/RetryButton/BtnRetry");
		Assert.Equal(1, ReplayAds);
		player.Execute("wait 3.5");
		Assert.True(Round.isGameStarted);

		// Home commits once too, after a round with a pickup, and goes to the main menu.
		player.Execute("wait 5");
		QuitToResult(player);
		float before = Progress.Player_Cash;
		int total = int.Parse(Line(player.Execute("screen"), Result + "/Missions/Cash/Value"));
		player.Execute("tap " + Result + "/HomeButton/BtnHome");
		player.Execute("tap " + Result + "/HomeButton/BtnHome");
		Assert.Equal(before + total, Progress.Player_Cash);
		player.Execute("wait 1");
		Assert.Equal("MAIN_MENU", SceneManager.GetActiveScene().name);

		// A restart keeps the gold; the collection counts the two passengers picked up, once each.
		player.Start(1, player.DataDir);
		player.Execute("wait 7.2");
		Assert.Equal("1", Line(player.Execute("screen"), "Canvas/Profile/StatusBar/btnStatusGold/txtGold"));
		for (int i = 0; i < 3; i++) { player.Execute("tap Canvas/Tutorial/Dialog/btnNext"); player.Execute("wait 0.6"); }
		player.Execute("tap Canvas/MainMenu/btnAchievement");
		player.Execute("wait 0.6");
		player.Execute("tap Canvas/Achievement/Window/Tabs/btnCollection");
		player.Execute("wait 0.6");
		var counts = player.Execute("screen").Split('\n').Where(l => l.Contains("/txtCount: ")).Select(l => l.Trim().Split(": ")[1]).ToList();
		Assert.Equal(new[] { "0 Pick Up", "1 Pick Up" }, counts.Distinct().OrderBy(c => c));
		Assert.Equal((8, 2), (counts.Count(c => c == "0 Pick Up"), counts.Count(c => c == "1 Pick Up")));
	}

	[Fact]
	public void PlayAdvancesAchievementsAndAnUnlockPopsUp()
	{
		var player = Driving();
		int Progressed(ACHIEVEMENT_LIST a) => Progress.Achievement_Progress[(int)a];
		UNLOCK_STATUS Status(ACHIEVEMENT_LIST a) => Progress.Achievement_Status[(int)a];

		// The first drop-off unlocks First Passenger and pops it up for three seconds.
		player.Execute("wait 9.5");
		Assert.Equal(UNLOCK_STATUS.UNLOCKED, Status(ACHIEVEMENT_LIST.First_Passenger));
		Assert.Equal(UNLOCK_STATUS.LOCKED, Status(ACHIEVEMENT_LIST.Transporter));
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Transporter));
		var type = (ACHIEVEMENT_LIST)((int)ACHIEVEMENT_LIST.Citizen_Driver + (int)Round.ControllerMission.CompletedMission[1]._passenger_type);
		Assert.Equal(2, Progressed(type));
		Assert.Equal("Achievement <color=green>First Passenger</color> Unlocked!!",
			Line(player.Execute("screen"), "Canvas/AchievementPopup/Panel/Message"));
		Assert.Equal("0", Analytics.Events.Last(e => e.Name == "UNLOCK_ACHIEVEMENT").Data["achievementID"]);
		player.Execute("wait 3.5");
		Assert.Null(Line(player.Execute("screen"), "Canvas/AchievementPopup/Panel/Message"));

		// Past the drop area: the bridge and the jump pad boost, the tree is run over.
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Go_Brown));
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Vehicle_Robin));
		Assert.Equal(2, Round.mMotor.nosBoostCount);
	}
}
