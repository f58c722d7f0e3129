// CT_UIM_ResultScreen.cs
//
// Use:  Summarises the results from game play.

using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using Fentaza.Ads;

/// <summary>
/// Result screen: GetData gathers the mission totals and grants any reached achievements. The
/// screen then shows the totals and offers a rewarded video to double cash and reputation. Home or
/// Retry commit the rewards to the game manager. ReplaySpree counts retries to decide when an
/// interstitial plays.
/// </summary>
public class CT_UIM_ResultScreen : MonoBehaviour {

	// properties
	public int ReplaySpree;
	
	// referencing
	public Image img_ss;
	
	public CT_UIM_ResultStatItem stat_psgr;
	public CT_UIM_ResultStatItem stat_cash;
	public CT_UIM_ResultStatItem stat_gold;
	public CT_UIM_ResultStatItem stat_ks;
	public CT_UIM_ResultStatItem stat_rep;
	
	public Button btnDoubleCash;
	public Button btnShareFB;
	public Button btnShareTw;
	public Button btnShareIG;
	public Button btnHome;
	public Button btnRetry;
	
	//---------------------------------------------------------------------------------------
	// to store data
	private int missionCount;
	private int totalKado;
	private int missionRewards;
	private int cashCollected;
	private int goldCollected;
	private int timeBonus;
	private int repGained;
	/// <summary>
	/// Sum of mission rewards, collected cash and time bonus; the double-cash reward can double it
	/// later.
	/// </summary>
	private int totalCash;
	private int totalPsgr;
	public int total_male;
	public int total_female;
	
	/// <summary>
	/// Recorded from the game-ended event and used only as the "type" field of the end-play
	/// analytic.
	/// </summary>
	private GAME_END_TYPE game_end_type;
	private SNS_SHARE_TARGET share_target;
	
	/// <summary>
	/// False by default, so the hardware back button does nothing until SetBackButton(true) is
	/// called.
	/// </summary>
	private bool isCanBackButton;
	/// <summary>
	/// Gates Home and Retry. GetData sets it, the first accepted press clears it so rewards are
	/// committed once, and sharing holds it false until the share result arrives.
	/// </summary>
	private bool isCanPressButton;
	//---------------------------------------------------------------------------------------
	void OnEnable() {
		CT_Event.OnGameEndedE += OnGameEnd;
		CT_Event.OnBackButtonE += OnHardBackButton;
	}
	
	void OnDisable() {
		CT_Event.OnGameEndedE -= OnGameEnd;
		CT_Event.OnBackButtonE -= OnHardBackButton;
	}
	
	private void OnGameEnd(GAME_END_TYPE type)
	{
		game_end_type = type;
	}
	
	void Start() {
		ReplaySpree = 1;
		InitButtons();
	}
	
	//------------------------------------------------------------------
	// handling back button
	//------------------------------------------------------------------
	public void SetBackButton(bool val){
		isCanBackButton = val;
	}
	
	// for hardware backbutton
	void OnHardBackButton()
	{
		if(isCanBackButton)
		{
			// Hardware back goes through the same isCanPressButton check as the Home button, so it
			// also cannot grant rewards twice.
			OnBackToMainMenu();
		}
	}
	//------------------------------------------------------------------
	// retrieve game data
	//------------------------------------------------------------------
	public void GetData(){
		// Expects the mission controller to hold the finished run; this is what opens Home and
		// Retry.
		isCanPressButton = true;
		
		CT_Controller_Mission controllerMission = CT_Controller.Instance.ControllerMission;
		totalPsgr = controllerMission.GetTotalMission;
		missionCount = controllerMission.GetTotalMission;
		missionRewards = controllerMission.GetTotalMissionReward;
		// Casting truncates the collected float amounts, so 45.8 cash counts as 45.
		cashCollected = (int)controllerMission.Collected_Cash;
		goldCollected = (int)controllerMission.Collected_Gold; 
		timeBonus = controllerMission.GetTotalBonus_RemainingTime;
		totalKado = controllerMission.GetTotalKadoPoint;
		repGained = controllerMission.GetTotalRep;
		total_male = controllerMission.GetTotal_Gender_From_Missions(PASSENGER_GENDER.MALE);
		total_female = controllerMission.GetTotal_Gender_From_Missions(PASSENGER_GENDER.FEMALE);
		
		// Example: rewards 120 + cash 45 + time bonus 30 gives 195.
		totalCash = missionRewards + cashCollected + timeBonus;
		
		// When a threshold is reached, the achievement is credited with exactly its target points,
		// not the actual total. A target of 1000 with 1500 cash adds 1000.
		if(totalCash >= CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.Money_Chaser))
		{
			CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Money_Chaser,
				CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.Money_Chaser));
		}
		// male days
		if(total_male >= CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.All_Male_Day))
		{
			CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.All_Male_Day,
				CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.All_Male_Day));
		}
		// female days
		if(total_female >= CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.All_Female_Day))
		{
			CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.All_Female_Day,
				CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.All_Female_Day));
		}

		// The double-cash button appears only if a rewarded video is ready at this moment; it is
		// not rechecked later.
		btnDoubleCash.gameObject.SetActive(TTAds.RewardedVideo.IsRewardedVideoReady);
		
		// The preparation event is raised before the capture so listeners can arrange the view;
		// the sprite is read only after the capture.
		CT_Event.PrepareScreenShotView();
		
		ScreenShot_Camera.Instance.TakeScreenShot();
		img_ss.sprite = ScreenShot_Camera.Instance.GetScreenShotSprite;
		
		UpdateView();
	}
	
	void UpdateView()
	{
		stat_psgr.SetStat("Passenger Count", Color.blue,  totalPsgr.ToString());
		stat_cash.SetStat("Cash Earned", Color.green, totalCash.ToString());
		stat_gold.SetStat("Gold Earned", Color.yellow, goldCollected.ToString());
		stat_ks.SetStat("Kado Point Earned", Color.cyan, totalKado.ToString());
		stat_rep.SetStat("Reputation Earned", Color.magenta, repGained.ToString());
	}
	
	/// <summary>
	/// Reads the fields at call time, so if called after a double-cash reward it reports the
	/// doubled cash and reputation.
	/// </summary>
	public void ResultPushAnalytic(){
		Dictionary<string, object> props = new Dictionary<string, object>();
		props.Add("earnedCash", totalCash);
		props.Add("completedMission", missionCount);
		props.Add("type", game_end_type.ToString());
		props.Add("earnedEXP", repGained);
		
		CT_Event.PushAnalytic(GAME_ANALYTIC.T02_END_PLAY, props);
	}
	
	// determain rank
	string GetRankTitle(int count){
		// Counts of 0 or below give "Noobs"; each band above spans three counts, so a count of 7
		// gives "SUGOII" and 15 or more gives the last title.
		string return_name = "Noobs";
		if(count>0 && count<3){
			return_name = "New Driver";
		}else if(count>=3 && count<6){
			return_name = "AWESMOE";	
		}else if(count>=6 && count<9){
			return_name = "SUGOII";
		}else if(count>=9 && count<12){
			return_name = "PRO DRIVER";
		}else if(count>=12 && count<15){
			return_name = "CRAZY";
		}else if(count>=15){
			return_name = "THE TRANSPORTER";
		}
		return return_name;
	}
	
	//------------------------------------------------------------------
	// button listeners
	//------------------------------------------------------------------
	void InitButtons(){
		// Called once from Start, so listeners are never added twice.
		btnDoubleCash.onClick.AddListener(()=>{        
			OnDoubleCash();
		});
		
		btnShareFB.onClick.AddListener(()=>{        
			OnShare_FB();
		});
		
		btnShareTw.onClick.AddListener(()=>{        
			OnShare_TW();
		});
		
		btnShareIG.onClick.AddListener(()=>{        
			OnShare_IG();
		});
		
		btnHome.onClick.AddListener(()=>{        
			OnBackToMainMenu();
		});
		
		btnRetry.onClick.AddListener(()=>{        
			OnReplayGame();
		});
	}

	//------------------------------------------------------------------
	// button functions
	//------------------------------------------------------------------
	void OnDoubleCash(){
		// Hardware back stays blocked until the player confirms the doubled-reward dialog, or the
		// video is not shown.
		SetBackButton(false);
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		
		VIDEO_ADS_SOURCE video_source = VIDEO_ADS_SOURCE.DOUBLE_CASH;
		VIDEO_ADS_STATE video_state = VIDEO_ADS_STATE.REQUEST;
		
		Dictionary<string, object> props = new Dictionary<string, object>();
		props.Add("source", video_source.ToString());
		props.Add("state", video_state.ToString());
		// A REQUEST analytic is sent before the video is asked for; VIEW and COMPLETE follow from
		// the callbacks.
		CT_Event.PushAnalytic(GAME_ANALYTIC.T07_VIDEO_ADS, props);
		
		// The first callback receives the ad result; the second applies the reward.
		CT_Event.ShowVideoAds(DoubleRewardVideoAdsCallback, OnDoubleRewardComplete);
	}
	void DoubleRewardVideoAdsCallback(ADS_RESULT result){
		
		switch(result)
		{
			case ADS_RESULT.VIDEO_NOT_READY:
				CT_Event.DebugOnGameView(ADS_RESULT.VIDEO_NOT_READY.ToString());
				
				// On failure the player gets a message, the video is cached again and hardware
				// back is re-enabled. The double-cash button stays visible so the player can try
				// again.
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Video not available, please try again later", 0f, null, "Ok");
				TTAds.RewardedVideo.Cache();
				SetBackButton(true);
				break;
				
			case ADS_RESULT.VIDEO_FAILED:
				CT_Event.DebugOnGameView(ADS_RESULT.VIDEO_FAILED.ToString());
				
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Please Check Your Internet Connection", 0f, null, "Ok");
				TTAds.RewardedVideo.Cache();
				SetBackButton(true);
				break;
				
			// Success only logs the VIEW state; the doubling itself happens in
			// OnDoubleRewardComplete.
			case ADS_RESULT.VIDEO_SUCCESS:
				VIDEO_ADS_SOURCE video_source = VIDEO_ADS_SOURCE.DOUBLE_CASH;
				VIDEO_ADS_STATE video_state = VIDEO_ADS_STATE.VIEW;
				
				Dictionary<string, object> props = new Dictionary<string, object>();
				props.Add("source", video_source.ToString());
				props.Add("state", video_state.ToString());
				CT_Event.PushAnalytic(GAME_ANALYTIC.T07_VIDEO_ADS, props);
				
				break;
		}
	}
	void OnDoubleRewardComplete(){
		
		VIDEO_ADS_SOURCE video_source = VIDEO_ADS_SOURCE.DOUBLE_CASH;
		VIDEO_ADS_STATE video_state = VIDEO_ADS_STATE.COMPLETE;
		
		Dictionary<string, object> props = new Dictionary<string, object>();
		props.Add("source", video_source.ToString());
		props.Add("state", video_state.ToString());
		CT_Event.PushAnalytic(GAME_ANALYTIC.T07_VIDEO_ADS, props);
		
		// Hiding the button limits the doubling to one per result screen.
		btnDoubleCash.gameObject.SetActive(false);
		
		// double cash
		repGained *= 2;
		totalCash *= 2;
		
		UpdateView();
		
		TTAds.RewardedVideo.Cache();
		// Back is restored only once the player confirms this dialog, through OnConfirmDouble.
		CT_UIM_PopWindow.Instance.Show_Ok_Dialog("All your rewards is doubled!!", 0f, OnConfirmDouble, "Ok");
	}
	void OnConfirmDouble(){
		SetBackButton(true);
	}

	// for sns sharing
	void OnShare_FB(){
		// Home and Retry stay blocked until ShareCallback runs; without a share manager they stay
		// open.
		isCanPressButton = false;
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		// The target is stored before sharing so PushShareAnalytics can tag the event once the
		// result arrives.
		share_target = SNS_SHARE_TARGET.FB;
		if(SocialShareManager.Instance)
			SocialShareManager.Instance.ShareFacebook(ShareCallback);
		else
			isCanPressButton = true;
	}
	/// <summary>
	/// Same pattern as the Facebook share, for Twitter.
	/// </summary>
	void OnShare_TW(){
		isCanPressButton = false;
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		share_target = SNS_SHARE_TARGET.TW;
		if(SocialShareManager.Instance)
			SocialShareManager.Instance.ShareTwitter(ShareCallback);
		else
			isCanPressButton = true;
	}
	/// <summary>
	/// Same pattern as the Facebook share, for Instagram.
	/// </summary>
	void OnShare_IG(){
		isCanPressButton = false;
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		share_target = SNS_SHARE_TARGET.IG;
		if(SocialShareManager.Instance)
			SocialShareManager.Instance.ShareInstagram(ShareCallback);
		else
			isCanPressButton = true;
	}
	/// <summary>
	/// Only failure or success shows a dialog and only success is logged; any result re-enables
	/// Home and Retry.
	/// </summary>
	void ShareCallback(SHARE_RESULT result)
	{
		switch(result)
		{
			case SHARE_RESULT.SHARE_FAILED:
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("SHARE IS FAILED", 0f, null, "Ok");
				break;
				
			case SHARE_RESULT.SHARE_SUCCESS:
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("SHARE IS SUCCEED", 0f, null, "Ok");
				PushShareAnalytics();
				break;
		}
		isCanPressButton = true;
	}

	void PushShareAnalytics()
	{
		switch(share_target)
		{
			case SNS_SHARE_TARGET.FB:
				// The props variable declared in this case is scoped to the whole switch block,
				// which is why the later cases only assign it.
				Dictionary<string, object> props = new Dictionary<string, object>();
				props.Add("type", "FB");
				CT_Event.PushAnalytic(GAME_ANALYTIC.T08_SHARE, props);
				break;
			case SNS_SHARE_TARGET.TW:
				props = new Dictionary<string, object>();
				props.Add("type", "TW");
				CT_Event.PushAnalytic(GAME_ANALYTIC.T08_SHARE, props);
				break;
			case SNS_SHARE_TARGET.IG:
				props = new Dictionary<string, object>();
				props.Add("type", "IG");
				CT_Event.PushAnalytic(GAME_ANALYTIC.T08_SHARE, props);
				break;
		}
	}

	void OnBackToMainMenu(){
		if(!isCanPressButton) return;
		
		isCanPressButton = false;
		
		// Gold and the game result are committed here before leaving; the replay path does the
		// same, and the isCanPressButton gate keeps each screen to one commit.
		CT_GameManager.Instance.GiveGold(goldCollected);
		CT_GameManager.Instance.AddGameResult(repGained,totalKado,totalCash);
		
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		CT_Event.GoToScene(GAME_SCENE_NAMES.MAIN_MENU);
	}

	void OnReplayGame(){
		if(!isCanPressButton) return;
		isCanPressButton = false;
		
		CT_GameManager.Instance.GiveGold(goldCollected);
		CT_GameManager.Instance.AddGameResult(repGained,totalKado,totalCash);
		
		// ReplaySpree starts at 1. The first retry makes it 2 with no ad, and the second makes it
		// 3, which shows an ad and resets it to 0. After that an ad plays on every third retry.
		ReplaySpree++;
		if(ReplaySpree>=3){
			ReplaySpree = 0;
			VIDEO_ADS_SOURCE video_source = VIDEO_ADS_SOURCE.REPLAY_INTERSTITIAL;
			VIDEO_ADS_STATE video_state = VIDEO_ADS_STATE.REQUEST;
			
			Dictionary<string, object> props = new Dictionary<string, object>();
			props.Add("source", video_source.ToString());
			props.Add("state", video_state.ToString());
			CT_Event.PushAnalytic(GAME_ANALYTIC.T07_VIDEO_ADS, props);
			
			// Back stays blocked during the interstitial and is restored after it closes.
			SetBackButton(false);
			TTAds.Interstitial.Show( null, OnInterstitialAdsClosed );
		}else{
			RedirectToGame();	
		}
	}
	
	void OnInterstitialAdsClosed(){
		VIDEO_ADS_SOURCE video_source = VIDEO_ADS_SOURCE.REPLAY_INTERSTITIAL;
		VIDEO_ADS_STATE video_state = VIDEO_ADS_STATE.COMPLETE;
		
		Dictionary<string, object> props = new Dictionary<string, object>();
		props.Add("source", video_source.ToString());
		props.Add("state", video_state.ToString());
		CT_Event.PushAnalytic(GAME_ANALYTIC.T07_VIDEO_ADS, props);
		
		// The next interstitial is cached before the new run starts.
		TTAds.Interstitial.Cache();
		RedirectToGame();
		SetBackButton(true);
	}
	void RedirectToGame(){
		// Buttons stay blocked through the restart; the next GetData opens them again.
		isCanPressButton = false;
		
		CT_Event.PushAnalytic(GAME_ANALYTIC.T03_START_PLAY,null);
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		// Reset is raised before start, so reset listeners such as the HUD run before the new run
		// begins.
		CT_Event.ResetGame();
		// start game
		CT_Event.StartGame();
	}
	
	//--------------------------------------------------------
}
