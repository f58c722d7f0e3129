using System.Linq;
using Fentaza.Analytics;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

/// <summary>
/// Jobs 12, 13, 14, 15 and 8 (in play), through the GAME_PLAY scene the player builds. A new
/// player lands there from the splash; the course (Scene_GamePlay) has the pickup 30 units ahead
/// of the car and the drop area 40 beyond it.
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
		var player = new GamePlayer();
		player.Start(1, GamePlayer.NewDataDir());
		player.Execute("wait 3.2");
		player.Execute("tap Canvas/Disclaimer/Window/BtnAgree");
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
	public void Job12_NewPlayerGetsTheFirstInstallTutorialWhichFreezesPlayUntilItsLastPage()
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
	}

	[Fact]
	public void Job13_ARoundDrivesAPickupAndADropOffLegThenTheTimerEndsIt()
	{
		var player = Driving();
		var mission = Round.ControllerMission;
		var city = CT_GameManager.Instance.GetCurrentMapData;
		int Progressed(ACHIEVEMENT_LIST a) => Progress.Achievement_Progress[(int)a];

		// NOS is cooling down from the round's start.
		Assert.Equal("", player.Execute("tap " + View + "/Boost/BtnNos"));
		player.Execute("wait 0.1");
		Assert.False(Round.IS_NOS);

		// Straight ahead: road cash and gold, an oncoming car brushing past, a slow car rear-ended,
		// the passenger picked up at the base fare.
		player.Execute("wait 4.5");
		Assert.Equal(MISSION_TYPE.RECEIVE_CUSTOMER, mission.CompletedMission[0]._mission_type);
		Assert.Equal(city.Base_Cash, mission.CompletedMission[0].missionFare);
		Assert.Equal(1f, mission.Collected_Gold);
		Assert.Equal(city.GetCashFromRoad + city.GetSwagBonus(), mission.Collected_Cash);
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Adrenaline_Pump));
		Assert.Equal(1, Progressed(ACHIEVEMENT_LIST.Reckless_Driver));

		// The drop-off leg pays the city's fare for its distance and passenger at urgency 1 (no
		// combo yet); the next pickup leg runs at combo 1.
		player.Execute("wait 5");
		Assert.Equal(2, mission.CompletedMission.Count);
		var drop = mission.CompletedMission[1];
		Assert.Equal(MISSION_TYPE.DROP_OFF, drop._mission_type);
		Assert.Equal(1f, drop.urgency_level);
		Assert.Equal(city.GetDesignatedFare(drop._passenger_type, drop.missionDistance), drop.missionFare, 3);
		Assert.Equal(1.2f, mission.current_mission.urgency_level, 3);
		Assert.Equal((mission.GetTotalMissionReward + mission.Collected_Cash + mission.GetTotalBonus_RemainingTime).ToString("F0"),
			Line(player.Execute("screen"), View + "/Fare/Total"));

		// Steering right turns the car while the zone is held.
		player.Execute("call " + View + "/Input/Right OnRight_Down");
		player.Execute("wait 0.5");
		player.Execute("call " + View + "/Input/Right OnRight_Up");
		float heading = Car.eulerAngles.y;
		Assert.InRange(heading, 10f, 90f);

		// Fifteen seconds after the start NOS is ready again: it boosts and cools down anew.
		player.Execute("wait 6");
		Assert.False(Round.IS_NOS);
		player.Execute("tap " + View + "/Boost/BtnNos");
		player.Execute("wait 0.1");
		Assert.True(Round.IS_NOS);
		Assert.True(EnginePlayer.Find(View + "/Boost/BtnNos/Cooldown").activeSelf);

		// The pickup leg behind the car runs out of time: game over and the result.
		player.Execute("wait 10");
		Assert.False(Round.isGameStarted);
		Assert.Equal(GAME_UI_STATE.GAME_RESULT, Object.FindObjectOfType<CT_UI_Game_Controller>().CurrentView);
		player.Execute("wait 2.5");
		var end = Analytics.Events.Last(e => e.Name == "T02_END_PLAY");
		Assert.Equal("GAME_OVER", end.Data["type"]);
	}
}
