using UnityEngine;
using DG.Tweening;

/// <summary>
/// The player car's own driving model, held by CarMotoric_System as car_engine and run by it each
/// physics step. It keeps the equipped car's real setting values (DH_CarSetting) and moves the car
/// by setting its Rigidbody's velocity, as CarMotoric_Velocity does. Speeds are world units per
/// second, Acceleration and Brake are units per second gained or lost each second.
/// </summary>
[System.Serializable]
public class DH_CarMotoricEngine {

    public DH_CarSetting car_setting;
    /// <summary>
    /// Optional. Its volume follows the speed while the engine runs and the sound setting is on.
    /// </summary>
    public AudioSource engine_sound;

    public bool isEngineOn;
    public bool isNos;

    public float CurrentSpeed;
    /// <summary>
    /// -1 full left, 1 full right. CarMotoric_System eases it toward the pressed side.
    /// </summary>
    public float CurrentSteerDirection;
    /// <summary>
    /// 1 forward, -0.75 backing away from a blockage, eased between the two.
    /// </summary>
    public float CurrentMoveDir = 1;

    Transform mTransform;
    Rigidbody mRigid;
    bool isEngineSoundOn = true;

    // Both directions start from this speed, as in CarMotoric_Velocity.
    float startingSpeed = 2;
    float setMoveDirTime = 0.5f;
    Ease setMoveDirEase = Ease.InSine;

    // Share of the speed kept after a hit. Traffic hit under nos costs nothing.
    float hitObjectsSpeedKept = 0.3f;
    float hitTrafficSpeedKept = 0.6f;

    Tween movingTween;
    Sequence nosSeq;

    public void InitializeEngine(Transform car_transform, Rigidbody car_rigid) {
        mTransform = car_transform;
        mRigid = car_rigid;

        // Nothing raises the SFX setting when the gameplay scene opens, so it is read from the saved
        // progress once here; later changes come through SetEngineSound.
        if (CT_GameManager.Instance && CT_GameManager.Instance.PlayerProgress != null) {
            isEngineSoundOn = CT_GameManager.Instance.PlayerProgress.Setting_SFX;
        }
    }

    /// <summary>
    /// Takes real values (DH_CarData.GetCarSetting or the debug view's values). A running engine
    /// keeps its speed, capped to the new maximum unless nos is on.
    /// </summary>
    public void SetUpEngine(DH_CarSetting setting) {
        car_setting = setting;
        if (car_setting != null && !isNos && CurrentSpeed > car_setting.Max_Speed) {
            CurrentSpeed = car_setting.Max_Speed;
        }
    }

    #region ENGINE STATE
    public void StartEngine() {
        KillTweens();
        isNos = false;
        isEngineOn = true;
        CurrentSpeed = 0;
        CurrentSteerDirection = 0;
        CurrentMoveDir = 1;

        if (engine_sound) {
            engine_sound.volume = 0;
            engine_sound.Play();
        }
    }

    /// <summary>
    /// Back to idle for a new round: no speed, no steer, facing forward, engine off.
    /// </summary>
    public void ResetEngine() {
        KillTweens();
        isNos = false;
        isEngineOn = false;
        CurrentSpeed = 0;
        CurrentSteerDirection = 0;
        CurrentMoveDir = 1;
        HaltBody();

        if (engine_sound) {
            engine_sound.Stop();
        }
    }

    /// <summary>
    /// Halts the car where it is. Steer and direction stay as they were.
    /// </summary>
    public void StopEngine() {
        KillTweens();
        isNos = false;
        isEngineOn = false;
        CurrentSpeed = 0;
        HaltBody();

        if (engine_sound) {
            engine_sound.Stop();
        }
    }

    void HaltBody() {
        if (mRigid) {
            mRigid.velocity = Vector3.zero;
        }
    }

    void KillTweens() {
        if (movingTween != null && movingTween.IsActive()) {
            movingTween.Kill();
        }
        if (nosSeq != null && nosSeq.IsActive()) {
            nosSeq.Kill();
        }
    }
    #endregion

    #region SPEED
    /// <summary>
    /// Under nos the speed is held at Max_Speed × NOS_Multiplier. Otherwise it gains Acceleration per
    /// second up to Max_Speed, and a speed left above Max_Speed after nos falls back by Brake.
    /// </summary>
    public void AccelerateSpeed() {
        if (car_setting == null) return;

        if (isNos) {
            CurrentSpeed = NosSpeed;
            return;
        }

        float step = Time.fixedDeltaTime;
        if (CurrentSpeed < car_setting.Max_Speed) {
            CurrentSpeed += step * car_setting.Acceleration;
            if (CurrentSpeed > car_setting.Max_Speed) {
                CurrentSpeed = car_setting.Max_Speed;
            }
        } else if (CurrentSpeed > car_setting.Max_Speed) {
            CurrentSpeed -= step * car_setting.Brake;
            if (CurrentSpeed < car_setting.Max_Speed) {
                CurrentSpeed = car_setting.Max_Speed;
            }
        }
    }

    /// <summary>
    /// While steering the speed settles on Min_Speed: above it the car brakes down, below it (just
    /// started) it gains speed up to it. Nos keeps its speed through turns.
    /// </summary>
    public void DeAccelerateSpeed() {
        if (car_setting == null) return;

        if (isNos) {
            CurrentSpeed = NosSpeed;
            return;
        }

        float step = Time.fixedDeltaTime;
        if (CurrentSpeed > car_setting.Min_Speed) {
            CurrentSpeed -= step * car_setting.Brake;
            if (CurrentSpeed < car_setting.Min_Speed) {
                CurrentSpeed = car_setting.Min_Speed;
            }
        } else if (CurrentSpeed < car_setting.Min_Speed) {
            CurrentSpeed += step * car_setting.Acceleration;
            if (CurrentSpeed > car_setting.Min_Speed) {
                CurrentSpeed = car_setting.Min_Speed;
            }
        }
    }

    /// <summary>
    /// Off the throttle (blocked in front, or off the ground): brakes toward a standstill.
    /// </summary>
    public void DeAccelerateOff() {
        if (car_setting == null) return;

        if (CurrentSpeed > 0) {
            CurrentSpeed -= Time.fixedDeltaTime * car_setting.Brake;
            if (CurrentSpeed < 0) {
                CurrentSpeed = 0;
            }
        }
    }

    float NosSpeed {
        get {
            return car_setting.Max_Speed * car_setting.NOS_Multiplier;
        }
    }

    /// <summary>
    /// Nos from the button, a road booster or a bridge: the speed jumps to Max_Speed ×
    /// NOS_Multiplier and is held there for GameParam.NOS_DURATION seconds of game time. A new boost
    /// while one runs restarts the duration.
    /// </summary>
    public void OnSpeedUp() {
        if (car_setting == null) return;

        isNos = true;
        CurrentSpeed = NosSpeed;
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_NOS);

        if (nosSeq != null && nosSeq.IsActive()) {
            nosSeq.Kill();
        }
        nosSeq = DOTween.Sequence();
        nosSeq.InsertCallback(GameParam.NOS_DURATION, () => {
            isNos = false;
        });
    }

    /// <summary>
    /// A building costs most of the speed and ends a running nos.
    /// </summary>
    public void ReduceSpeedByHit_Objects() {
        if (nosSeq != null && nosSeq.IsActive()) {
            nosSeq.Kill();
        }
        isNos = false;
        CurrentSpeed *= hitObjectsSpeedKept;
    }

    /// <summary>
    /// Under nos the car ploughs through traffic without slowing.
    /// </summary>
    public void ReduceSpeedByHit_Traffic() {
        if (isNos) return;
        CurrentSpeed *= hitTrafficSpeedKept;
    }
    #endregion

    #region DIRECTION
    public void SetMoveDir_Backward() {
        CurrentSpeed = startingSpeed;
        SetMoveDirTo(-0.75f);
    }

    public void SetMoveDir_Forward() {
        CurrentSpeed = startingSpeed;
        SetMoveDirTo(1);
    }

    void SetMoveDirTo(float target) {
        if (movingTween != null && movingTween.IsActive()) {
            movingTween.Kill();
        }

        movingTween =
        DOTween.To(() => CurrentMoveDir, x => CurrentMoveDir = x, target, setMoveDirTime)
            .SetEase(setMoveDirEase);
    }
    #endregion

    #region PHYSICS
    /// <summary>
    /// On the ground the horizontal velocity is set along the car's forward; the vertical part is
    /// left to physics. Off the ground the car only falls. An extra downward pull keeps it on the
    /// road either way.
    /// </summary>
    public void Move(bool isGrounded) {
        if (!isEngineOn || !mRigid) return;

        if (isGrounded) {
            Vector3 velocity = mTransform.forward * CurrentSpeed * CurrentMoveDir;
            velocity.y = mRigid.velocity.y;
            mRigid.velocity = velocity;
        }
        mRigid.AddForce(Vector3.down, ForceMode.Acceleration);
    }

    /// <summary>
    /// Turn_Degree is degrees per second at full steer, e.g. steer 1 with Turn_Degree 90 turns 1.8
    /// degrees in a 0.02 second step. No turning in the air.
    /// </summary>
    public void Turn(bool isGrounded) {
        if (!isEngineOn || !mRigid || car_setting == null) return;
        if (!isGrounded) return;

        float step = CurrentSteerDirection * car_setting.Turn_Degree * Time.fixedDeltaTime;
        Quaternion turn = Quaternion.Euler(0f, step, 0f);
        mRigid.MoveRotation(mRigid.rotation * turn);
    }
    #endregion

    #region SOUND
    /// <summary>
    /// Volume rises with speed up to GameParam.MAX_ENGINE_VOLUME at UNIVERSAL_MAX_SPEED (nos stays
    /// at the cap), and is 0 while the sound setting is off.
    /// </summary>
    public void PlayEngineSound() {
        if (!engine_sound) return;

        float volume = 0;
        if (isEngineSoundOn) {
            volume = Mathf.Lerp(0, GameParam.MAX_ENGINE_VOLUME, CurrentSpeed / GameParam.UNIVERSAL_MAX_SPEED);
        }
        engine_sound.volume = volume;
    }

    public void SetEngineSound(bool val) {
        isEngineSoundOn = val;
        if (!val && engine_sound) {
            engine_sound.volume = 0;
        }
    }
    #endregion
}
