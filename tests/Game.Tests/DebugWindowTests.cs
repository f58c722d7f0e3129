using System.Linq;
using UnityEngine;
using Xunit;
using static Steps;

/// <summary>The debug window in GAME_PLAY; then the rules of its car setting rows.</summary>
public class DebugWindowTests
{
	const string D = "Canvas/DebugSetting";
	const string W = D + "/Window";

	/// <summary>A returning player (no first-round tutorial) in a running round.</summary>
	static GamePlayer IntoRound()
	{
		var player = NewInstall();
		Ok(player, "wait 3.2");
		Ok(player, Agree);
		Ok(player, "call GameManager SetGameState FREE_PLAY");
		Ok(player, "wait 4");
		Ok(player, "scene GAME_PLAY");
		Ok(player, "wait 4");
		return player;
	}

	[Fact]
	public void TheDebugWindowEditsCarsPlayerDataAndTheRunningLeg_AndTestsAds()
	{
		float timeConstant = GameParam.TIME_CONSTANT, fareConstant = GameParam.FARE_CONSTANT;
		try
		{
			var player = IntoRound();
			Assert.Equal(1f, Time.timeScale);
			var db = CT_GameManager.Instance.CarSetting_Database;
			var progress = CT_GameManager.Instance.PlayerProgress;
			var engine = CT_Controller.Instance.mMotor.car_engine;

			// This build's cheat enabler stays closed; the test's own call shows the overlay as it would.
			for (int i = 0; i < 8; i++) Ok(player, "tap " + D + "/CheatEnabler");
			Assert.False(EnginePlayer.Find(Overlay + "/layer_debug_settings").activeSelf);
			CT_Event.ShowDebugView();
			Ok(player, "tap " + Overlay + "/layer_debug_settings/btnShowAnalytic");

			// The button opens the window and stops time.
			Ok(player, "tap " + D + "/BtnDebug");
			Assert.Equal(0f, Time.timeScale);
			Ok(player, "wait 0.5");

			// Base car setting: one row per name; a typed value saved into the base setting.
			Ok(player, "tap " + D + "/Tabs/BtnBaseCarSetting");
			Ok(player, "wait 0.5");
			Assert.Contains(W + "/BaseCarSetting/List/Value_003/Name: MaxSpeed", player.Execute("screen"));
			Assert.Equal(14, EnginePlayer.Find(W + "/BaseCarSetting/List").transform.childCount);
			Ok(player, "call " + W + "/BaseCarSetting/List/Value_003/Input set_text 25");
			Ok(player, "tap " + W + "/BaseCarSetting/BtnSave");
			Assert.Equal(25f, db.BaseSetting.MaxSpeed);
			// The rows show the values whole, so a fractional one is saved as it was.
			Assert.Equal(1.5f, db.BaseSetting.MaxBonusTime);

			// Pressing again saves what is typed and resumes; opening again loads the data.
			Ok(player, "call " + W + "/BaseCarSetting/List/Value_002/Input set_text 6");
			Ok(player, "tap " + D + "/BtnDebug");
			Assert.Equal(1f, Time.timeScale);
			Assert.Equal(6f, db.BaseSetting.MinSpeed);
			Ok(player, "wait 0.5");
			Assert.False(EnginePlayer.Find(W).activeSelf);
			Ok(player, "tap " + D + "/BtnDebug");
			Assert.Equal(0f, Time.timeScale);
			Ok(player, "wait 0.5");

			// Current car: Max_Speed one step up (3.1 points of 0..10 on 6..25 is 11.9), Set runs
			// the car on it, Original and Last restore, Save puts the points in the car database.
			string row = W + "/CurrentCarSetting/List/Slider_001";
			Ok(player, "tap " + D + "/Tabs/BtnCurrentCarSetting");
			Ok(player, "wait 0.5");
			Ok(player, "tap " + row + "/BtnSelect");
			Ok(player, "key RightArrow");
			string screen = player.Execute("screen");
			Assert.Contains(row + "/Point: 3.1", screen);
			Assert.Contains(row + "/Value: 11.9", screen);
			Ok(player, "tap " + W + "/CurrentCarSetting/BtnSet");
			Assert.Equal(11.9f, engine.car_setting.Max_Speed);
			Ok(player, "tap " + W + "/CurrentCarSetting/BtnOriginal");
			Assert.Contains(row + "/Point: 3.0", player.Execute("screen"));
			Ok(player, "tap " + W + "/CurrentCarSetting/BtnLast");
			Assert.Contains(row + "/Point: 3.1", player.Execute("screen"));
			Ok(player, "tap " + W + "/CurrentCarSetting/BtnSave");
			Assert.Equal(3.1f, db.GetCarData(progress.equiped_car_index).Max_Speed);

			// Player data: each row adds what is typed; unlock all.
			string p = W + "/PlayerProgress/";
			Ok(player, "tap " + D + "/Tabs/BtnPlayerProgress");
			Ok(player, "wait 0.5");
			float cash = progress.Player_Cash, gold = progress.Player_Gold, rep = progress.Player_Reputation;
			int achievement = progress.Achievement_Progress[1], collection = progress.Collection_Progress[0];
			Ok(player, "call " + p + "Cash/Input set_text 5000");
			Ok(player, "tap " + p + "Cash/BtnAdd");
			Ok(player, "tap " + p + "Gold/BtnAdd");
			Ok(player, "tap " + p + "Reputation/BtnAdd");
			Ok(player, "call " + p + "Car/Input set_text 2");
			Ok(player, "tap " + p + "Car/BtnAdd");
			Ok(player, "call " + p + "Achievement/Input set_text 1");
			Ok(player, "tap " + p + "Achievement/BtnAdd");
			Ok(player, "tap " + p + "Collection/BtnAdd");
			Assert.Equal(cash + 5000f, progress.Player_Cash);
			Assert.Equal(gold + 100f, progress.Player_Gold);
			Assert.Equal(rep + 1000f, progress.Player_Reputation);
			Assert.Contains(2, progress.OwnedCarIndex);
			Assert.Equal(2, progress.equiped_car_index);
			Assert.Equal(achievement + 1, progress.Achievement_Progress[1]);
			Assert.Equal(collection + 1, progress.Collection_Progress[0]);
			Ok(player, "tap " + p + "BtnUnlockAllCars");
			Ok(player, "tap " + p + "BtnUnlockAllAchievements");
			Assert.Equal(db.CarData.Count, progress.OwnedCarIndex.Distinct().Count());
			Assert.All(progress.Achievement_Status, s => Assert.Equal(UNLOCK_STATUS.UNLOCKED, s));

			// Mission setting: the tab takes the running leg; urgency 2 halves its time, a doubled
			// time constant doubles it again.
			Ok(player, "tap " + D + "/Tabs/BtnMissionSetting");
			Ok(player, "wait 0.5");
			var leg = CT_Controller.Instance.ControllerMission.current_mission;
			float atUrgencyOne = leg.missionTime * leg.urgency_level;
			Ok(player, "call " + W + "/MissionSetting/Urgency/Slider set_value 2");
			Assert.Equal(2f, leg.urgency_level);
			Assert.Equal(atUrgencyOne / 2f, leg.missionTime, 3);
			Ok(player, "call " + W + "/MissionSetting/Time/Slider set_value " + (timeConstant * 2f).ToString(System.Globalization.CultureInfo.InvariantCulture));
			Assert.Equal(atUrgencyOne, leg.missionTime, 3);
			Assert.Contains(W + "/MissionSetting/CurrentTime: " + leg.missionTime.ToString("F1"), player.Execute("screen"));

			// Ads: the outcomes go to the game view's messages, which the overlay lists.
			Ok(player, "tap " + W + "/Ads/BtnVideo");
			Ok(player, "wait 0.5");
			screen = player.Execute("screen");
			Assert.Contains(Overlay + "/layer_debug_analytic/txt1: <color=cyan>VIDEO_SUCCESS</color>\\n", screen);
			Assert.Contains(Overlay + "/layer_debug_analytic/txt2: <color=cyan>ON_VIDEO_CLOSED</color>\\n", screen);
			Ok(player, "tap " + W + "/Ads/BtnInterstitial");
			Ok(player, "wait 0.5");
			Assert.Contains(Overlay + "/layer_debug_analytic/txt2: <color=cyan>ON_INTERSTITIAL_CLOSED</color>\\n", player.Execute("screen"));
			Assert.Equal("ON_INTERSTITIAL_CLOSED", CT_UIM_PopWindow.Instance.txt_dialog.text);

			Ok(player, "tap " + D + "/BtnDebug");
			Assert.Equal(1f, Time.timeScale);
		}
		finally
		{
			GameParam.TIME_CONSTANT = timeConstant;
			GameParam.FARE_CONSTANT = fareConstant;
		}
	}

	// ---- rules -----------------------------------------------------------------------------------

	/// <summary>The game manager with its databases, no scene beyond the splash.</summary>
	static DH_CarBaseSetting Databases()
	{
		var player = NewInstall();
		Ok(player, "wait 0.1");
		var baseSetting = CT_GameManager.Instance.CarSetting_Database.BaseSetting;
		baseSetting.MinPoint = 2f;
		baseSetting.MaxPoint = 12f;
		baseSetting.MinSpeed = 5f;
		baseSetting.MaxSpeed = 25f;
		baseSetting.MinAcceleration = 2f;
		baseSetting.MaxAcceleration = 12f;
		return baseSetting;
	}

	/// <summary>A current car view with its rows for the equipped car, as the window builds it.</summary>
	static CT_DebugView_CurrentCarSetting CurrentCarView()
	{
		var root = new GameObject("View");
		var view = Scene_GamePlay_Debug.CurrentCarSetting(root, root);
		view.Initialize();
		return view;
	}

	[Theory]
	[InlineData(CAR_SETTING_NAMES.Max_Speed, 20f, 25f)]
	[InlineData(CAR_SETTING_NAMES.Min_Speed, 0f, 5f)]
	public void SliderPointOutsideMinPointMaxPoint_IsClampedToIt_AndToTheEndOfTheSettingRange(CAR_SETTING_NAMES name, float point, float real)
	{
		Databases();
		var view = CurrentCarView();
		var slider = view.CarSettingList[(int)name];

		slider.SetSliderValue(point);

		Assert.Equal(Mathf.Clamp(point, 2f, 12f), slider.GetSliderValue);
		Assert.Equal(real, slider.GetRealValue);
	}

	[Fact]
	public void ArrowKeysStepTheSelectedRowByATenth_StoppingAtMinPointAndMaxPoint_UpAndDownWrap()
	{
		Databases();
		var view = CurrentCarView();
		var slider = view.CarSettingList[1];
		view.OnSelectDebugSlider(1);
		EnginePlayer.Step();

		slider.SetSliderValue(11.9f);
		Press(KeyCode.RightArrow);
		Assert.Equal(12f, slider.GetSliderValue);
		Press(KeyCode.RightArrow);
		Press(KeyCode.RightArrow);
		Assert.Equal(12f, slider.GetSliderValue);
		Press(KeyCode.LeftArrow);
		Assert.Equal(11.9f, slider.GetSliderValue);

		slider.SetSliderValue(2.1f);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Press(KeyCode.LeftArrow);
		Assert.Equal(2f, slider.GetSliderValue);
		Press(KeyCode.RightArrow);
		Assert.Equal(2.1f, slider.GetSliderValue);

		view.OnSelectDebugSlider(0);
		Press(KeyCode.UpArrow);
		Assert.Same(view.CarSettingList[view.CarSettingList.Count - 1], view.activeDebugSlider);
		Press(KeyCode.DownArrow);
		Assert.Same(view.CarSettingList[0], view.activeDebugSlider);
	}

	static void Press(KeyCode key)
	{
		EnginePlayer.PressKey(key);
		EnginePlayer.Step();
	}
}
