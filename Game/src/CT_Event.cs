/*
 * Static event hub through which scene objects talk without holding references to each other. Each
 * event has a matching static method that raises it only if it has subscribers, so raising an
 * event nobody listens to does nothing. Because the events are static, they outlive any one
 * object; subscribers in this code add handlers in OnEnable and remove them in OnDisable. Handlers
 * run at once, on the caller's thread, in the order they subscribed, and an exception in one
 * propagates to the raiser and skips the handlers after it. For example, location gathering runs
 * ClearSpawnLocations, then GetAllSpawnLocatins, whose area objects answer by raising
 * AddLocations_Spawn or AddLocations_Drop into CT_Locations.
 */
using UnityEngine;
using System.Collections.Generic;

public class CT_Event : MonoBehaviour {
    #region EVENT DELEGATE HANDLERS
    /// <summary>
    /// Parameterless signature shared by most events, from input presses to pickups.
    /// </summary>
    public delegate void ButtonHandler();
    public delegate void ValuesHandler(int newValue);
    public delegate void CarHealthHandler(int currentHP, int maxHP);
    public delegate void SpeedHandler(float enginespeed_percentage);
    public delegate void GameEndHandler(GAME_END_TYPE type);
    public delegate void LocationsHandler(Transform post);
    public delegate void GameAudioHandler(GameAudioTypes audio_type);
    public delegate void VoiceOverHandler(VO_CAST cast, VO_GAME_STATE state, string dialog_content);
    /// <summary>
    /// Single-string signature shared by achievement, passenger-list and debug text events.
    /// </summary>
    public delegate void AchievementNotifHandler(string msg);
    /// <summary>
    /// Single-bool signature shared by the settings toggles, the passenger mesh switch and
    /// SetAchillesBridge.
    /// </summary>
    public delegate void GameSettingHandler(bool value);
    public delegate void InitPassengerHandler(DH_PassangerData passanger_data, float mission_fare, MISSION_TYPE mission_type);
    public delegate void PassengerShoutHandler(VO_GAME_STATE vo_type);
    public delegate void TutorialHandler(GAME_PROGRESS_STATE state);
    public delegate void ChangeUIViewHandler(MAIN_UI_STATE target_view);
    public delegate void ChangeGameViewHandler(GAME_UI_STATE target_view);
    /// <summary>
    /// The dictionary is passed by reference, so every handler sees the same instance and any
    /// change one handler makes to it.
    /// </summary>
    public delegate void GameAnalyticHandler(GAME_ANALYTIC analytic, Dictionary<string, object> custom_data);
    public delegate void DebugAnalyticHandler(string event_name, Dictionary<string, object> custom_data);
    public delegate void SceneHandler(GAME_SCENE_NAMES scene_name);
    /// <summary>
    /// Carries two callbacks to the subscriber. Whether and when they run is up to the subscriber,
    /// and with no subscriber neither runs.
    /// </summary>
    public delegate void AdsHandler(System.Action<ADS_RESULT> callback, System.Action onClosed);
    public delegate void CarMeshHandler(DH_CarData car_setting);
    public delegate void ActionHandler(System.Action callback);

    public delegate void ParticleHandler(Vector3 world_post, GAME_PARTICLES_TYPE type);
    #endregion
    #region StaticEvents
    /// <summary>
    /// Left and right input come as separate down and up events, so a listener can track a held
    /// button between the pair.
    /// </summary>
    public static event ButtonHandler OnInput_Left_DownE;
    public static event ButtonHandler OnInput_Left_UpE;
    public static event ButtonHandler OnInput_Right_DownE;
    public static event ButtonHandler OnInput_Right_UpE;
    public static event ButtonHandler OnInput_NosBoosterE;
    public static event ButtonHandler OnRoad_BoosterE;

    /// <summary>
    /// Location events: clear the stored lists, ask every area to report itself, then receive each
    /// area's Transform.
    /// </summary>
    public static event ButtonHandler OnClearSpawnLocationsE;
    public static event ButtonHandler OnGetAllSpawnLocatinsE;
    public static event LocationsHandler OnAdd_Spawn_LocationE;
    public static event LocationsHandler OnAdd_Drop_LocationE;

    public static event ButtonHandler OnResetGameE;
    public static event ButtonHandler OnGameStartedE;
    /// <summary>
    /// Game end carries a GAME_END_TYPE; CT_Controller_Mission raises it with GAME_OVER when time
    /// runs out.
    /// </summary>
    public static event GameEndHandler OnGameEndedE;

    public static event ButtonHandler OnSetUpSSView;
    public static event ButtonHandler OnClearAllTrafficE;

    public static event GameAudioHandler OnGameAudioE;
    public static event VoiceOverHandler OnVoiceOverE;
    public static event AchievementNotifHandler OnAcheivementUnlockedE;
    /// <summary>
    /// Reuses the bool signature for the passenger mesh switch rather than a game setting.
    /// </summary>
    public static event GameSettingHandler OnPassengerMeshE;
    public static event ButtonHandler OnHitTrafficE;
    public static event AchievementNotifHandler OnAddPassengerListE;

    public static event ButtonHandler OnShowScreenTransitionE;
    public static event ButtonHandler OnHideScreenTransitionE;
    public static event ButtonHandler OnUpdateStatusBarE;


    public static event GameSettingHandler OnChangeSetting_Music_E;
    public static event GameSettingHandler OnChangeSetting_SFX_E;
    public static event GameSettingHandler OnChangeSetting_Shadow_E;

    public static event ChangeUIViewHandler OnChangeViewUI_E;
    public static event ChangeGameViewHandler OnChangeViewGame_E;

    /// <summary>
    /// Raised by CT_Controller_Mission with the passenger data, fare and mission type of each new
    /// mission.
    /// </summary>
    public static event InitPassengerHandler OnInitPassengerE;
    public static event PassengerShoutHandler OnPassengerShoutE;

    public static event TutorialHandler OnTutorialE;
    public static event ButtonHandler OnClaimFreeCashE;

    public static event ButtonHandler ShowDebugViewE;
    public static event ButtonHandler CheckGameNotifE;

    public static event GameAnalyticHandler OnAnalyticE;
    public static event DebugAnalyticHandler OnDebugAnalyticE;

    public static event SceneHandler OnChangeSceneE;
    public static event AdsHandler OnVideoAdsE;
    public static event AchievementNotifHandler OnDebugOnGameViewE;

    public static event ButtonHandler OnBackButtonE;

    public static event ButtonHandler OnChangeCarE;
    public static event CarMeshHandler OnGenerateCarE;

    public static event ActionHandler OnShowRewardAdsE;

    /// <summary>
    /// Road pickup events, each with no payload; CT_Controller_Mission decides the amount.
    /// </summary>
    public static event ButtonHandler OnGetCashE;
    public static event ButtonHandler OnGetGoldE;

    public static event ButtonHandler OnGetSwagE;

    /// <summary>
    /// Carries a world position and a particle type; CT_ParticleSpawner uses the type as a pool
    /// index.
    /// </summary>
    public static event ParticleHandler OnSpawnSomeParticleE;

    //---------------------
    public static event ButtonHandler OnAchillesBridgeE;
    public static event GameSettingHandler OnSetAchillesBridgeE;

    public static event ButtonHandler OnConnectGPGSE;
    #endregion

    #region StaticFunctions
    /// <summary>
    /// Each wrapper copies this pattern of null check, then invoke, because invoking an event with
    /// no handlers would throw a NullReferenceException.
    /// </summary>
    public static void OnInput_Left_Down() { if (OnInput_Left_DownE != null) OnInput_Left_DownE(); }
    public static void OnInput_Left_Up() { if (OnInput_Left_UpE != null) OnInput_Left_UpE(); }

    public static void OnInput_Right_Down() { if (OnInput_Right_DownE != null) OnInput_Right_DownE(); }
    public static void OnInput_Right_Up() { if (OnInput_Right_UpE != null) OnInput_Right_UpE(); }

    public static void OnInput_NosBooster() { if (OnInput_NosBoosterE != null) OnInput_NosBoosterE(); }

    public static void OnRoad_NosBooster() { if (OnRoad_BoosterE != null) OnRoad_BoosterE(); }

    /// <summary>
    /// Call before GetAllSpawnLocatins, so the reported areas fill fresh lists.
    /// </summary>
    public static void ClearSpawnLocations() { if (OnClearSpawnLocationsE != null) OnClearSpawnLocationsE(); }

    /// <summary>
    /// Each enabled CT_Location_SpawnArea and CT_Location_DropArea answers by raising
    /// AddLocations_Spawn or AddLocations_Drop.
    /// </summary>
    public static void GetAllSpawnLocatins() { if (OnGetAllSpawnLocatinsE != null) OnGetAllSpawnLocatinsE(); }
    public static void AddLocations_Spawn(Transform post) { if (OnAdd_Spawn_LocationE != null) OnAdd_Spawn_LocationE(post); }
    public static void AddLocations_Drop(Transform post) { if (OnAdd_Drop_LocationE != null) OnAdd_Drop_LocationE(post); }


    public static void ResetGame() { if (OnResetGameE != null) OnResetGameE(); }

    public static void StartGame() { if (OnGameStartedE != null) OnGameStartedE(); }
    /// <summary>
    /// Every handler receives the same end type.
    /// </summary>
    public static void EndGame(GAME_END_TYPE type) { if (OnGameEndedE != null) OnGameEndedE(type); }

    public static void ClearAllTraffic() { if (OnClearAllTrafficE != null) OnClearAllTrafficE(); }
    public static void PlayGameAudio(GameAudioTypes audio_type) { if (OnGameAudioE != null) OnGameAudioE(audio_type); }

    /// <summary>
    /// Passes the cast, the game state and the dialog text on to the voice-over handlers unchanged.
    /// </summary>
    public static void PlayVoiceOver(VO_CAST cast, VO_GAME_STATE state, string dialog_content) { if (OnVoiceOverE != null) OnVoiceOverE(cast, state, dialog_content); }
    public static void UnlockAchievement(string msg) { if (OnAcheivementUnlockedE != null) OnAcheivementUnlockedE(msg); }
    public static void SetPassengerMesh(bool val) { if (OnPassengerMeshE != null) OnPassengerMeshE(val); }
    public static void HitTraffic() { if (OnHitTrafficE != null) OnHitTrafficE(); }
    public static void AddPassengerList(string msg) { if (OnAddPassengerListE != null) OnAddPassengerListE(msg); }

    public static void PrepareScreenShotView() { if (OnSetUpSSView != null) OnSetUpSSView(); }


    public static void ShowScreenTransition() { if (OnShowScreenTransitionE != null) OnShowScreenTransitionE(); }
    public static void HideScreenTransition() { if (OnHideScreenTransitionE != null) OnHideScreenTransitionE(); }

    public static void UpdateStatusBar() { if (OnUpdateStatusBarE != null) OnUpdateStatusBarE(); }

    public static void ChangeView_UI(MAIN_UI_STATE val) { if (OnChangeViewUI_E != null) OnChangeViewUI_E(val); }
    public static void ChangeView_GAME(GAME_UI_STATE val) { if (OnChangeViewGame_E != null) OnChangeViewGame_E(val); }

    public static void SetMusic(bool val) { if (OnChangeSetting_Music_E != null) OnChangeSetting_Music_E(val); }
    public static void SetSfx(bool val) { if (OnChangeSetting_SFX_E != null) OnChangeSetting_SFX_E(val); }
    public static void SetShadow(bool val) { if (OnChangeSetting_Shadow_E != null) OnChangeSetting_Shadow_E(val); }

    /// <summary>
    /// Delivers the passenger, fare and mission type together, in one call, to every handler.
    /// </summary>
    public static void InitPassenger(DH_PassangerData passanger_data, float mission_fare, MISSION_TYPE mission_type) { if (OnInitPassengerE != null) OnInitPassengerE(passanger_data, mission_fare, mission_type); }
    /// <summary>
    /// CT_Controller_Mission raises this with REQUEST_TAXI for a pickup mission, ON_PICKED_UP for a
    /// drop-off mission and ON_ARRIVED on finishing a drop-off.
    /// </summary>
    public static void DoPassengerShout(VO_GAME_STATE vo_type) { if (OnPassengerShoutE != null) OnPassengerShoutE(vo_type); }

    public static void FireTutorial(GAME_PROGRESS_STATE val) { if (OnTutorialE != null) OnTutorialE(val); }
    public static void ClaimFreeCash() { if (OnClaimFreeCashE != null) OnClaimFreeCashE(); }

    //Analytic
    public static void PushAnalytic(GAME_ANALYTIC analytic, Dictionary<string, object> custom_data) { if (OnAnalyticE != null) OnAnalyticE(analytic, custom_data); }

    public static void DebugAnalytic(string event_name, Dictionary<string, object> custom_data) { if (OnDebugAnalyticE != null) OnDebugAnalyticE(event_name, custom_data); }

    public static void DebugOnGameView(string msg) { if (OnDebugOnGameViewE != null) OnDebugOnGameViewE(msg); }
    public static void CheckGameNotif() { if (CheckGameNotifE != null) CheckGameNotifE(); }

    public static void GoToScene(GAME_SCENE_NAMES scene_name) { if (OnChangeSceneE != null) OnChangeSceneE(scene_name); }
    /// <summary>
    /// Only passes the callbacks on; with no subscriber, the caller's callbacks are never invoked.
    /// </summary>
    public static void ShowVideoAds(System.Action<ADS_RESULT> callback, System.Action onClosed) { if (OnVideoAdsE != null) OnVideoAdsE(callback, onClosed); }

    //Debug Funcs
    public static void ShowDebugView() { if (ShowDebugViewE != null) ShowDebugViewE(); }

    public static void BackButton() { if (OnBackButtonE != null) OnBackButtonE(); }
    public static void OnChangeCar() { if (OnChangeCarE != null) OnChangeCarE(); }
    public static void GenerateCarMesh(DH_CarData car_setting) { if (OnGenerateCarE != null) OnGenerateCarE(car_setting); }

    /// <summary>
    /// With no subscriber, the callback is never invoked, so a caller waiting on it gets no reply.
    /// </summary>
    public static void ShowRewardAds(System.Action callback) { if (OnShowRewardAdsE != null) OnShowRewardAdsE(callback); }

    //Something got
    public static void GetCash() { if (OnGetCashE != null) OnGetCashE(); }
    /// <summary>
    /// Each call adds one gold in CT_Controller_Mission.
    /// </summary>
    public static void GetGold() { if (OnGetGoldE != null) OnGetGoldE(); }

    /// <summary>
    /// The swag amount comes from the map data in CT_Controller_Mission, not from the caller.
    /// </summary>
    public static void GetSwag() { if (OnGetSwagE != null) OnGetSwagE(); }

    /// <summary>
    /// The position and type go unchanged to CT_ParticleSpawner.
    /// </summary>
    public static void SpawnParticle(Vector3 world_post, GAME_PARTICLES_TYPE type) { if (OnSpawnSomeParticleE != null) OnSpawnSomeParticleE(world_post, type); }


    //Achilles Dev
    public static void OnAchillesBridge() { if (OnAchillesBridgeE != null) OnAchillesBridgeE(); }
    /// <summary>
    /// Reuses the bool signature to pass a single on or off value.
    /// </summary>
    public static void SetAchillesBridge(bool val) { if (OnSetAchillesBridgeE != null) OnSetAchillesBridgeE(val); }

    //SocialPlatform
    public static void OnConnectGPGS() { if (OnConnectGPGSE != null) OnConnectGPGSE(); }
    #endregion
}
