/*
 * Drives the player car. Each physics step it picks cut-off, slowdown or acceleration on the
 * engine, then moves and turns it, with grounding read from a downward raycast. Steering input
 * tweens the engine's steer value. A front bumper hit schedules a check that, if the car is still
 * blocked, reverses it for a set distance or time and then resumes forward travel. Leaving the
 * ground schedules an upright reset. Collisions and near misses play audio, spawn particles and
 * add achievements, and they share a one-second window in which near misses are not counted.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;

public class CarMotoric_System : MonoBehaviour {

    Rigidbody mRigid;

    public LayerMask groundLayer;
    public bool debugIsground;
    public bool isEngineTurnedOn;
    
    public CarMotoric_Bemper_Front bemper_front;
    public CarMotoric_Bemper_Back bemper_back;
    public bool isCanResetPost;
    public bool isHaveObjectInFront;
    public bool isAfterHitSomething;
    /// <summary>
    /// This is false while a reversal is under way. It blocks a second reversal and lets a hit
    /// behind the car cut the current one short.
    /// </summary>
    public bool isCanBack;

    public int nosBoostCount;

    public GameObject nosParticle;
    public GameObject dustParticle;

    public DH_CarMotoricEngine car_engine;
    float setMoveDirTime = 0.5f;
    Ease setMoveDirEase = Ease.InSine;

    void OnEnable() {
        CT_Event.OnGenerateCarE += CT_Event_OnGenerateCarE;
        CT_Event.OnGameEndedE += CT_Event_OnGameEndedE;
        CT_Event.OnChangeCarE += CT_Event_OnChangeCarE;

        CT_Event.OnInput_NosBoosterE += OnNosBooster;
        CT_Event.OnRoad_BoosterE += OnNosBooster;

        CT_Event.OnInput_Left_DownE += _OnInputLeft;
        CT_Event.OnInput_Left_UpE += _OnInput_Out_Left;
        CT_Event.OnInput_Right_DownE += _OnInputRight;
        CT_Event.OnInput_Right_UpE += _OnInput_Out_Right;

        CT_Event.OnChangeSetting_SFX_E += CT_Event_OnChangeSetting_SFX_E;
        CT_Event.OnHitTrafficE += CT_Event_OnHitTrafficE;
    }

    void OnDisable() {
        CT_Event.OnGenerateCarE -= CT_Event_OnGenerateCarE;
        CT_Event.OnGameEndedE -= CT_Event_OnGameEndedE;
        CT_Event.OnChangeCarE -= CT_Event_OnChangeCarE;

        CT_Event.OnInput_NosBoosterE -= OnNosBooster;
        CT_Event.OnRoad_BoosterE -= OnNosBooster;

        CT_Event.OnInput_Left_DownE -= _OnInputLeft;
        CT_Event.OnInput_Left_UpE -= _OnInput_Out_Left;
        CT_Event.OnInput_Right_DownE -= _OnInputRight;
        CT_Event.OnInput_Right_UpE -= _OnInput_Out_Right;

        CT_Event.OnChangeSetting_SFX_E -= CT_Event_OnChangeSetting_SFX_E;
        CT_Event.OnHitTrafficE -= CT_Event_OnHitTrafficE;
    }

    /// <summary>
    /// Both the boost input and road boosters land here. Once the count reaches the Prime_Speed
    /// target, the achievement is added with that target value on this boost and on every later
    /// one.
    /// </summary>
    void OnNosBooster() {
        nosBoostCount++;

        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake();
        if (nosBoostCount >= CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.Prime_Speed)) {
            CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Prime_Speed, CT_GameManager.Instance.GetAchievementTargetPoint(ACHIEVEMENT_LIST.Prime_Speed));
        }

        car_engine.OnSpeedUp();

        // Toggling off and then on re-enables the particle object even if it was already active.
        nosParticle.SetActive(false);
        nosParticle.SetActive(true);
    }

    void CT_Event_OnGameEndedE(GAME_END_TYPE type) {
        // CancelInvoke with no argument drops every pending Invoke on this component, such as
        // CheckAndDoBackward and ResetHitEffect.
        CancelInvoke();
    }

    void CT_Event_OnChangeCarE() {
        car_engine.SetUpEngine(CT_GameManager.Instance.GetCurrentCarData.GetCarSetting);
    }

    void CT_Event_OnGenerateCarE(DH_CarData car_setting) {
        car_engine.SetUpEngine(car_setting.GetCarSetting);
    }

    void CT_Event_OnChangeSetting_SFX_E(bool val) {
        car_engine.SetEngineSound(val);
    }

    void Awake() {
        mRigid = GetComponent<Rigidbody>();
        isEngineTurnedOn = false;
    }

    void Start() {
        // Start runs after Awake, so mRigid is already set when the engine receives it.
        car_engine.InitializeEngine(transform, mRigid);
        InitBemper();
    }

    /// <summary>
    /// Clears the steering, blockage, hit effect and button state, drops a pending reposition and
    /// leaves the engine off. StartEngine turns it on only after this call.
    /// </summary>
    public void InitEngine() {
        car_engine.CurrentSteerDirection = 0;

        isSteering = false;
        isHaveObjectInFront = false;
        isAfterHitSomething = false;
        isHitEffect = false;
        if (WaitAndResetPostSeq != null && WaitAndResetPostSeq.IsActive()) {
            WaitAndResetPostSeq.Kill();
        }
        isLeftPressed = false;
        isRightPressed = false;

        isEngineTurnedOn = false;
        isCanBack = true;
        isCanResetPost = true;
    }

    public void StartEngine() {
        InitEngine();
        isEngineTurnedOn = true;

        dustParticle.SetActive(false);
        dustParticle.SetActive(true);

        Sequence seq = DOTween.Sequence();
        seq.SetUpdate(false);

        seq.InsertCallback(3, () => {
            CT_Event.PlayGameAudio(GameAudioTypes.SFX_FIRST_ACCEL);
        });
        car_engine.StartEngine();
    }

    public void ResetEngine() {
        InitEngine();
        car_engine.ResetEngine();
    }

    public void StopEngine() {
        InitEngine();
        car_engine.StopEngine();
        // Ends a reversal coroutine that is still running. InitEngine has already set isCanBack
        // back to true.
        StopAllCoroutines();
    }

    void FixedUpdate() {
        // The ground is sampled once here and passed to Move and Turn. DecideCarAcceleration casts
        // its own ray.
        debugIsground = IsGrounded;
        if (isEngineTurnedOn) {
            DecideCarAcceleration();
            car_engine.Move(debugIsground);
            car_engine.Turn(debugIsground);
        }
    }

    /// <summary>
    /// A blocked front outranks steering. A blocked or airborne car has acceleration cut off, a
    /// steering car slows, and otherwise the car speeds up. Engine sound is updated on every step.
    /// </summary>
    void DecideCarAcceleration() {
        if (IsGrounded) {
            if (isHaveObjectInFront) {
                car_engine.DeAccelerateOff();
            } else if (isSteering) {
                car_engine.DeAccelerateSpeed();
            } else {
                car_engine.AccelerateSpeed();
            }
        } else {
            car_engine.DeAccelerateOff();
            // This is called on every airborne step, and the isCanResetPost guard means only the
            // first call starts a sequence.
            WaitAndResetPost();
        }
        car_engine.PlayEngineSound();
    }

    Sequence WaitAndResetPostSeq;
    /// <summary>
    /// Resets the pose 1 second after the car leaves the ground and re-arms 3 seconds after it
    /// leaves, so at most one reset starts per 3 seconds unless InitEngine kills the sequence and
    /// re-arms early. The sequence runs on the fixed update, in step with physics.
    /// </summary>
    void WaitAndResetPost() {
        if (!isCanResetPost) {
            return;
        }
        if (WaitAndResetPostSeq != null && WaitAndResetPostSeq.IsActive()) {
            WaitAndResetPostSeq.Kill();
        }

        WaitAndResetPostSeq = DOTween.Sequence();
        WaitAndResetPostSeq.SetUpdate(UpdateType.Fixed);
        isCanResetPost = false;
        WaitAndResetPostSeq.InsertCallback(1, ResetPost);
        WaitAndResetPostSeq.InsertCallback(3, () => {
            isCanResetPost = true;
        });
    }

    /// <summary>
    /// Keeps the heading and the horizontal position, zeroes pitch and roll, and sets the height to
    /// 0.3, so a tipped or airborne car is set upright at a fixed height.
    /// </summary>
    public void ResetPost() {
        CT_Event.SpawnParticle(transform.position, GAME_PARTICLES_TYPE.ON_RESET_CAR_POST);
        Vector3 cur_rotation = transform.rotation.eulerAngles;
        DebugLog("ResetPost");

        cur_rotation.x = 0;
        cur_rotation.z = 0;

        Vector3 cur_position = transform.position;
        cur_position.y = 0.3f;

        transform.position = cur_position;
        transform.rotation = Quaternion.Euler(cur_rotation);
    }

    public bool IsGrounded {
        get {
            Debug.DrawRay(transform.position, -transform.up * GameParam.CAR_GROUND_RAY_RANGE);
            RaycastHit hit;

            // The ray follows the car's own down axis, so a car lying on its side or roof finds no
            // ground and counts as airborne.
            if (Physics.Raycast(transform.position, -transform.up, out hit, GameParam.CAR_GROUND_RAY_RANGE, groundLayer)) {
                return true;
            } else {
                return false;
            }
        }
    }

    void InitBemper() {
        bemper_front.SetUpBemper(OnBemperHit);
        bemper_back.SetUpBemper(OnBackwardHitSomething);
    }

    /// <summary>
    /// Each hit restarts a 0.6 second timer, so the reversal check runs 0.6 seconds after the last
    /// hit in a burst.
    /// </summary>
    public void OnBemperHit(string hitTag) {
        DebugLog("OnBemperHit " + hitTag);
        isHaveObjectInFront = true;

        CancelInvoke("CheckAndDoBackward");
        Invoke("CheckAndDoBackward", 0.6f);
    }

    void OnBackwardHitSomething(string hitTag) {
        DebugLog("OnBackwardHitSomething " + hitTag);

        // isCanBack is false while reversing, so a hit behind the car ends the reversal early; the
        // reversal's coroutine stops with it.
        if (!isCanBack) {
            StopAllCoroutines();
            MoveForwardAgain();
        }
    }

    /// <summary>
    /// Refreshes the blocked flag from the bumper's current state first, so the car accelerates
    /// again if the obstacle has gone. Only when reversing is allowed and the front is still
    /// blocked does it clear the flag so the engine can drive, lock out another reversal and back
    /// up from the current position.
    /// </summary>
    void CheckAndDoBackward() {
        isHaveObjectInFront = bemper_front.isHaveObjectInFront;
        if (!isCanBack) {
            return;
        }
        if (!bemper_front.isHaveObjectInFront) {
            return;
        }

        isHaveObjectInFront = false;
        isCanBack = false;
        StartCoroutine(MoveForwardAgainAtDistance(transform.position));
    }

    /// <summary>
    /// Samples the distance every 0.1 seconds until it reaches BACKWARD_DISTANCE. The counter adds
    /// 0.1 per loop and forces an exit after BACKWARD_DURATION if the car can't back up that far.
    /// </summary>
    IEnumerator MoveForwardAgainAtDistance(Vector3 StartingBackwardPoint) {
        car_engine.SetMoveDir_Backward();
        float current_distance = Vector3.Distance(StartingBackwardPoint, transform.position);

        float current_trying_time = 0;
        while (current_distance < GameParam.BACKWARD_DISTANCE) {
            current_distance = Vector3.Distance(StartingBackwardPoint, transform.position);
            current_trying_time += 0.1f;
            yield return new WaitForSeconds(0.1f);
            if (current_trying_time >= GameParam.BACKWARD_DURATION) {
                // Setting the distance to the limit ends the loop at the next check.
                current_distance = GameParam.BACKWARD_DISTANCE;
            }
        }
        MoveForwardAgain();
    }

    Sequence Seq_GoForward;
    Sequence WaitSeq;
    /// <summary>
    /// Holds the car as blocked, which cuts acceleration off, for 0.3 seconds. It then switches the
    /// engine to forward and allows reversing again. A second call restarts the 0.3 seconds.
    /// </summary>
    void MoveForwardAgain() {
        if (Seq_GoForward != null && Seq_GoForward.IsActive()) {
            Seq_GoForward.Kill();
        }

        isHaveObjectInFront = true;

        Seq_GoForward = DOTween.Sequence();
        Seq_GoForward.InsertCallback(0.3f, () => {
            isHaveObjectInFront = false;
            car_engine.SetMoveDir_Forward();
            isCanBack = true;
        });
    }

    bool isLeftPressed;
    bool isRightPressed;
    /// <summary>
    /// Pressing one side releases the other, so the latest press steers.
    /// </summary>
    public void _OnInputLeft() {
        isRightPressed = false;
        isLeftPressed = true;
        SetTurnSteerTo(-1);
    }

    public void _OnInputRight() {
        isLeftPressed = false;
        isRightPressed = true;
        SetTurnSteerTo(1);
    }

    /// <summary>
    /// Steering straightens only when neither side is held. A newer press has already cleared the
    /// older side, so releasing the older key leaves the newer steer in place.
    /// </summary>
    public void _OnInput_Out_Left() {
        isLeftPressed = false;
        DecideCurrentDirection();
    }

    public void _OnInput_Out_Right() {
        isRightPressed = false;
        DecideCurrentDirection();
    }

    void DecideCurrentDirection() {
        if (!isLeftPressed && !isRightPressed) {
            SetTurnSteerTo(0);
        }
    }

    bool isSteering;
    Tween steeringTween;
    /// <summary>
    /// isSteering follows the target at once, while the engine's steer value reaches it linearly
    /// over 0.2 seconds. Killing the running tween makes the new one start from the current value,
    /// so at 0.5 a left press tweens from 0.5 to -1.
    /// </summary>
    void SetTurnSteerTo(float target) {

        if (steeringTween != null && steeringTween.IsActive()) {
            steeringTween.Kill();
        }

        if (target != 0) {
            isSteering = true;
        } else {
            isSteering = false;
        }

        steeringTween =
        DOTween.To(() => car_engine.CurrentSteerDirection, x => car_engine.CurrentSteerDirection = x, target, 0.2f)
            .SetEase(Ease.Linear);
    }

    void OnCollisionEnter(Collision collision) {
        CheckNearMiss(collision);
        CheckCollisionPenalty(collision);
    }

    /// <summary>
    /// Only building contacts cost speed here. Traffic speed loss comes through
    /// CT_Event_OnHitTrafficE.
    /// </summary>
    void CheckCollisionPenalty(Collision collision) {
        if (collision.collider.CompareTag(GameParam.TAG_BUILDING)) {
            DebugLog(" ReduceSpeedByHit_Objects ");
            car_engine.ReduceSpeedByHit_Objects();
            HitEffect();
        }
    }

    void CT_Event_OnHitTrafficE() {
        // While NOS is active, clearing the blocked flag keeps a traffic hit from cutting
        // acceleration off.
        if (car_engine.isNos) {
            isHaveObjectInFront = false;
        }

        DebugLog(" ReduceSpeedByHit_Traffic ");
        car_engine.ReduceSpeedByHit_Traffic();
        HitEffect();
    }

    bool isHitEffect;
    /// <summary>
    /// Shakes the camera at most once per 0.3 seconds, and not while the engine is off.
    /// </summary>
    void HitEffect() {
        if (isHitEffect || !isEngineTurnedOn) {
            return;
        }
        isHitEffect = true;

        Com.LuisPedroFonseca.ProCamera2D.ProCamera2DShake.Instance.Shake();
        Invoke("ResetHitEffect", 0.3f);
    }

    void ResetHitEffect() {
        isHitEffect = false;
    }


    void CheckNearMiss(Collision collision) {
        if (collision.collider.CompareTag(GameParam.TAG_BUILDING) ||
            collision.collider.CompareTag(GameParam.TAG_TRAFFIC)) {

            // Marks the car as just hit, so traffic leaving the near-miss trigger within the next
            // second earns no swag.
            WaitCanHitAgain();
            if (collision.collider.CompareTag(GameParam.TAG_BUILDING)) {
                CT_Event.PlayGameAudio(GameAudioTypes.SFX_COLLIDE_BUILDING);
                CT_Event.SpawnParticle(collision.contacts[0].point, GAME_PARTICLES_TYPE.ON_HIT_OBJECTS);
            }
            if (collision.collider.CompareTag(GameParam.TAG_TRAFFIC)) {
                CT_Event.PlayGameAudio(GameAudioTypes.SFX_COLLIDE_CAR);
                CT_Event.SpawnParticle(collision.contacts[0].point, GAME_PARTICLES_TYPE.ON_HIT_OBJECTS);

                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Reckless_Driver, 1);
            }            
        }
    }

    Sequence WaitHitSeq;
    /// <summary>
    /// Each contact restarts the 1 second window.
    /// </summary>
    void WaitCanHitAgain() {
        isAfterHitSomething = true;

        if (WaitHitSeq != null && WaitHitSeq.IsActive()) {
            WaitHitSeq.Kill();
        }
        WaitHitSeq = DOTween.Sequence();
        WaitHitSeq.InsertCallback(1f, () => {
            isAfterHitSomething = false;
        });
    }


    /// <summary>
    /// A near miss counts only outside the post-hit window, and it then reopens the window itself,
    /// so near misses score at most once per second.
    /// </summary>
    public void CheckSwag() {
        if (!isAfterHitSomething) {
            CT_Event.PlayGameAudio(GameAudioTypes.SFX_NEAR_MISS);

            CT_Event.GetSwag();
            CT_Event.SpawnParticle(transform.position, GAME_PARTICLES_TYPE.ON_ACTION);

            CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Adrenaline_Pump, 1);

            WaitCanHitAgain();
        }
    }

    /// <summary>
    /// The body is empty, so every DebugLog call does nothing.
    /// </summary>
    void DebugLog(string msg) {
    }
}
