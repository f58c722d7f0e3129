using UnityEngine;
using System.Collections;

/// <summary>
/// Runs the rounds of the gameplay scene. A round starts on OnGameStartedE (raised here for the
/// first round, by the result screen's Retry after OnResetGameE for the next ones). Legs then
/// alternate: drive to a waiting passenger at a spawn area, then drop them at a drop area within
/// range. The drop-spot trigger moves to each leg's target and calls GenerateGameMission when the
/// car reaches it. The active leg's timer runs each frame; when it runs out the mission controller
/// ends the game with GAME_OVER, and the result view is shown.
/// </summary>
public class CT_Controller : MonoBehaviour {

    public static CT_Controller Instance;

    [Header("Scene Reference")]
    public CT_Controller_Mission ControllerMission;
    public CarMotoric_System mMotor;
    public CT_Locations Locations;
    public Trigger_DropSpot DropSpot;

    [Header("Drop Off Range")]
    /// <summary>
    /// A drop area is drawn whose distance from the pickup lies within these bounds (inclusive).
    /// </summary>
    public float MinDropRange = 10f;
    public float MaxDropRange = 60f;

    [Header("Round State")]
    public bool isGameStarted;
    /// <summary>
    /// One bridge boost per leg. Bridges show their particle only while this is set.
    /// </summary>
    public bool isCanBoostOnAchilles;

    Vector3 carStartPost;
    Quaternion carStartRot;
    // The passenger of the current leg, as the mission controller announces it.
    DH_PassangerData currentPassenger;

    /// <summary>
    /// Set in Awake so the camera, traffic and triggers can use Instance from their first frame.
    /// </summary>
    void Awake() {
        Instance = this;
    }

    void OnEnable() {
        CT_Event.OnResetGameE += OnResetGame;
        CT_Event.OnGameStartedE += OnGameStarted;
        CT_Event.OnGameEndedE += OnGameEnded;
        CT_Event.OnAchillesBridgeE += OnAchillesBridge;
        CT_Event.OnInitPassengerE += OnInitPassenger;
    }

    void OnDisable() {
        CT_Event.OnResetGameE -= OnResetGame;
        CT_Event.OnGameStartedE -= OnGameStarted;
        CT_Event.OnGameEndedE -= OnGameEnded;
        CT_Event.OnAchillesBridgeE -= OnAchillesBridge;
        CT_Event.OnInitPassengerE -= OnInitPassenger;
    }

    void OnInitPassenger(DH_PassangerData passanger_data, float mission_fare, MISSION_TYPE mission_type) {
        currentPassenger = passanger_data;
    }

    void Start() {
        // Every round starts the car from where the scene placed it.
        carStartPost = mMotor.transform.position;
        carStartRot = mMotor.transform.rotation;

        StartCoroutine(StartFirstRound());
    }

    /// <summary>
    /// Waits one frame so every other script in the scene has run its Start (the engine is
    /// initialised, the traffic pool is filled) before the first round starts the same way Retry
    /// does.
    /// </summary>
    IEnumerator StartFirstRound() {
        yield return null;

        // Nothing else raises it in this scene: the engine's setting, the car mesh and the collider
        // sizes all come from the equipped car through this event.
        CT_Event.GenerateCarMesh(CT_GameManager.Instance.GetCurrentCarData);

        CT_Event.ResetGame();
        CT_Event.StartGame();
    }

    #region ROUND
    void OnResetGame() {
        isGameStarted = false;

        CT_Event.ClearAllTraffic();

        mMotor.ResetEngine();
        mMotor.transform.position = carStartPost;
        mMotor.transform.rotation = carStartRot;

        ControllerMission.InitMissions();
    }

    void OnGameStarted() {
        ControllerMission.current_map_data = CT_GameManager.Instance.GetCurrentMapData;
        ControllerMission.InitMissions();

        // Location handshake: clear, then poll; every enabled area has answered when this returns.
        CT_Event.ClearSpawnLocations();
        CT_Event.GetAllSpawnLocatins();

        isGameStarted = true;
        mMotor.StartEngine();

        GenerateGameMission();
        CT_UIM_GameView.Instance.OnGameMissionStarted();

        CT_Event.PlayGameAudio(GameAudioTypes.MUSIC_GAMEPLAY);

        // The tutorial freezes time itself and marks isTutorial, so it must start before the game
        // view: the view's freeze and its 3-2-1 resume are then skipped, and the tutorial's end
        // resumes time instead.
        FireFirstInstallTutorial();

        // Freezes time; the pause window's hide in the same call counts 3-2-1 and resumes it.
        CT_Event.ChangeView_GAME(GAME_UI_STATE.GAME_VIEW);
    }

    void FireFirstInstallTutorial() {
        GAME_PROGRESS_STATE state = CT_GameManager.Instance.PlayerProgress.Game_State;
        if (state == GAME_PROGRESS_STATE.NEW_GAME || state == GAME_PROGRESS_STATE.FIRST_INSTALL) {
            // Its end moves the state on to FIRST_KADOSAKU.
            CT_GameManager.Instance.SetGameState(GAME_PROGRESS_STATE.FIRST_INSTALL);
            CT_Event.FireTutorial(GAME_PROGRESS_STATE.FIRST_INSTALL);
        }
    }

    /// <summary>
    /// Any end type (timer out, or quit from the pause window) stops the car and shows the result.
    /// Raised again after the round has ended, it does nothing.
    /// </summary>
    void OnGameEnded(GAME_END_TYPE type) {
        if (!isGameStarted) return;
        isGameStarted = false;

        mMotor.StopEngine();

        CT_Event.ChangeView_GAME(GAME_UI_STATE.GAME_RESULT);
    }

    /// <summary>
    /// Advances the active leg by one frame; the mission controller ends the game once its time is
    /// up.
    /// </summary>
    void Update() {
        if (isGameStarted) {
            ControllerMission.UpdateDebug(mMotor.transform.position);
        }
    }
    #endregion

    #region MISSION
    /// <summary>
    /// Finishes the leg whose spot was reached (if any) and makes the next one. A pickup leg
    /// (RECEIVE_CUSTOMER, the spot showing PICK_UP) goes to a random spawn area; a drop-off leg goes
    /// to a drop area within range of the car (any one when none is). The combo is the number of
    /// passengers delivered this round, which raises the urgency. A finished pickup adds the
    /// passenger to the collection.
    /// </summary>
    public void GenerateGameMission() {
        MISSION_TYPE next_type = MISSION_TYPE.RECEIVE_CUSTOMER;
        if (ControllerMission.current_mission != null) {
            if (ControllerMission.current_mission._mission_type != MISSION_TYPE.DROP_OFF) {
                next_type = MISSION_TYPE.DROP_OFF;
                CT_GameManager.Instance.PlayerProgress.AddCollections(currentPassenger.ID);
            }
            ControllerMission.FinishMission();
        }

        Vector3 car_post = mMotor.transform.position;
        Vector3 target_post;
        if (next_type == MISSION_TYPE.DROP_OFF) {
            target_post = Locations.GetRandomDropAreaPostInRange(car_post, MinDropRange, MaxDropRange);
            DropSpot.SetParticle(MISSION_TYPE.DROP_OFF);
        } else {
            target_post = Locations.GetRandomSpawnPost().position;
            DropSpot.SetParticle(MISSION_TYPE.PICK_UP);
        }
        DropSpot.transform.position = target_post;

        // The passenger rides in the car only on the way to the drop-off.
        CT_Event.SetPassengerMesh(next_type == MISSION_TYPE.DROP_OFF);

        ControllerMission.CreateRandomMission(car_post, target_post, ControllerMission.GetTotalMission,
            next_type, mMotor.car_engine.car_setting.Bonus_Time);

        // Each new leg arms the bridges again.
        isCanBoostOnAchilles = true;
        CT_Event.SetAchillesBridge(true);
    }

    void OnAchillesBridge() {
        if (!isGameStarted || !isCanBoostOnAchilles) return;

        isCanBoostOnAchilles = false;
        CT_Event.OnRoad_NosBooster();
        CT_Event.SetAchillesBridge(false);
    }
    #endregion

    #region CAR STATE
    public bool IS_NOS {
        get {
            return mMotor.car_engine.isNos;
        }
    }

    /// <summary>
    /// Grows with the car's speed from MIN_HIT_FORCE at UNIVERSAL_MIN_SPEED to MAX_HIT_FORCE at
    /// UNIVERSAL_MAX_SPEED, clamped to that range.
    /// </summary>
    public float TRAFFIC_HIT_FORCE {
        get {
            return Mathf.Lerp(GameParam.MIN_HIT_FORCE, GameParam.MAX_HIT_FORCE, SpeedRatio);
        }
    }

    public float TRAFFIC_HIT_TORQUE {
        get {
            return Mathf.Lerp(GameParam.MIN_HIT_TORQUE, GameParam.MAX_HIT_TORQUE, SpeedRatio);
        }
    }

    float SpeedRatio {
        get {
            return (mMotor.car_engine.CurrentSpeed - GameParam.UNIVERSAL_MIN_SPEED) /
                (GameParam.UNIVERSAL_MAX_SPEED - GameParam.UNIVERSAL_MIN_SPEED);
        }
    }
    #endregion
}
