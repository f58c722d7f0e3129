/*
 * Moves a car from its own speed, steer and move-direction fields. While it is on, each physics
 * step slows the car when steering and otherwise speeds it toward Max_Speed, sets the rigidbody
 * velocity along its forward axis scaled by the move direction, and yaws it by the tweened steer
 * value. Keypad 1 and 2 switch it on and off. Steering comes from the shared input events, and
 * bumper hits start a delayed reversal that swaps the move direction to -0.75 and back to 1 after
 * BACKWARD_DURATION.
 */
using UnityEngine;
using DG.Tweening;
using System;

public class CarMotoric_Velocity : MonoBehaviour {
    public bool isEngineTurnedOn;

    /// <summary>
    /// This signed multiplier on speed is 1 for forward and -0.75 for backward, and it is tweened
    /// between the two.
    /// </summary>
    public float currentMoveDir;
    public float currentSpeed;
    public float currentSteer;

    public Rigidbody mRigid;
    public CarMotoric_Bemper mBemper;
    public DH_CarData car_Settings;

    public Action engineCall;

    public Vector3 movementVelocity;



    void Awake() {
        mRigid = GetComponent<Rigidbody>();
        isEngineTurnedOn = false;
    }

    void OnEnable() {
        RegisterSteering();
    }

    void OnDisable() {
        UnregisterSteering();
    }

    void Update() {
        if (Input.GetKeyDown(KeyCode.Keypad1)) {
            isEngineTurnedOn = true;
        }

        if (Input.GetKeyDown(KeyCode.Keypad2)) {
            isEngineTurnedOn = false;
        }
    }

    void FixedUpdate() {
        if (isEngineTurnedOn) {
            DecideCarAcceleration();
            Move();
            Turn();
        }
    }

    void DecideCarAcceleration() {
        if (isSteering) {
            DeAccelerateSpeed();
        } else {
            AccelerateSpeed();
        }
    }

    /// <summary>
    /// Subtracts Acceleration per second while above Min_Speed, with no clamp, so speed can land up
    /// to one step below it. With Min_Speed 5, Acceleration 10 and a step of 0.02, a speed of 5.1
    /// becomes 4.9.
    /// </summary>
    void DeAccelerateSpeed() {
        if (currentSpeed > car_Settings.Min_Speed) {
            currentSpeed -= UnityEngine.Time.fixedDeltaTime * car_Settings.Acceleration;
        }
    }

    /// <summary>
    /// With Max_Speed 20, Acceleration 10 and a step of 0.02, a speed of 19.9 becomes 20.1 and is
    /// clamped to 20.
    /// </summary>
    void AccelerateSpeed() {
        if (currentSpeed < car_Settings.Max_Speed) {
            currentSpeed += UnityEngine.Time.fixedDeltaTime * car_Settings.Acceleration;
            if (currentSpeed > car_Settings.Max_Speed) {
                currentSpeed = car_Settings.Max_Speed;
            }
        }
    }

    void Move() {
        // The velocity is overwritten on every step, so only speed, move direction and heading set
        // it. A downward acceleration of 1 is added on top.
        movementVelocity = transform.forward * currentSpeed * currentMoveDir;
        mRigid.velocity = movementVelocity;
        mRigid.AddForce(Vector3.down, ForceMode.Acceleration);
    }

    void Turn() {
        // Time.deltaTime inside FixedUpdate returns the fixed step. With Turn_Degree 90, full
        // steer and a step of 0.02, the car turns 1.8 degrees.
        float step = currentSteer * car_Settings.Turn_Degree * Time.deltaTime;
        Quaternion turn = Quaternion.Euler(0f, step, 0f);
        mRigid.MoveRotation(mRigid.rotation * turn);
    }

    public void RegisterSteering() {
        CT_Event.OnInput_Left_DownE += _OnInputLeft;
        CT_Event.OnInput_Left_UpE += _OnInput_Out_Left;
        CT_Event.OnInput_Right_DownE += _OnInputRight;
        CT_Event.OnInput_Right_UpE += _OnInput_Out_Right;
    }

    public void UnregisterSteering() {
        CT_Event.OnInput_Left_DownE -= _OnInputLeft;
        CT_Event.OnInput_Left_UpE -= _OnInput_Out_Left;
        CT_Event.OnInput_Right_DownE -= _OnInputRight;
        CT_Event.OnInput_Right_UpE -= _OnInput_Out_Right;
    }

    bool isLeftPressed;
    bool isRightPressed;
    /// <summary>
    /// A press leaves the other side's flag set, so with both sides held the last press steers
    /// until one is released.
    /// </summary>
    public void _OnInputLeft() {
        isLeftPressed = true;
        SetTurnSteerTo(-1);
    }

    public void _OnInputRight() {
        isRightPressed = true;
        SetTurnSteerTo(1);
    }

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
            SetTurnSteerTo (0);
        } else {
            // The side still held steers.
            SetTurnSteerTo (isRightPressed ? 1 : -1);
        }
    }

    bool isSteering;
    Tween steeringTween;
    /// <summary>
    /// isSteering switches at once, while currentSteer reaches the target over 0.3 seconds,
    /// starting from its current value after any kill.
    /// </summary>
    void SetTurnSteerTo (float target) {

        if (steeringTween != null && steeringTween.IsActive()) {
            steeringTween.Kill();
        }

        if (target != 0) {
            isSteering = true;
        } else {
            isSteering = false;
        }

        steeringTween =
        DOTween.To(() => currentSteer, x => currentSteer = x, target, 0.3f)
            .SetEase(Ease.Linear);
    }

    /// <summary>
    /// Each hit restarts a 0.3 second delay before GoBackward, and OnBemperReset cancels that
    /// delay.
    /// </summary>
    public void OnBemperHit() {
        if (Seq_WaitAndGoBackward != null && Seq_WaitAndGoBackward.IsActive()) {
            Seq_WaitAndGoBackward.Kill();
        }

        Seq_WaitAndGoBackward = DOTween.Sequence();
        Seq_WaitAndGoBackward.InsertCallback(0.3f, GoBackward);
    }

    public void OnBemperReset() {
        if (Seq_WaitAndGoBackward != null && Seq_WaitAndGoBackward.IsActive()) {
            Seq_WaitAndGoBackward.Kill();
        }
    }

    Sequence Seq_WaitAndGoBackward;
    Sequence Seq_GoBackward;
    float startingSpeed = 2;
    float setMoveDirTime = 0.5f;
    Ease setMoveDirEase = Ease.InSine;
    void GoBackward() {
        // Reversal is skipped only when the bumper counts no cars and the speed is still above
        // Min_Speed. It goes ahead when a car is counted or when the car has slowed to Min_Speed
        // or below.
        if (mBemper.TotalCarCount <= 0 && currentSpeed > car_Settings.Min_Speed) {
            return;
        }

        if (Seq_GoBackward != null && Seq_GoBackward.IsActive()) {
            Seq_GoBackward.Kill();
        }

        Seq_GoBackward = DOTween.Sequence();
        // Both direction switches first set the speed to startingSpeed, which is 2.
        Seq_GoBackward.InsertCallback(0f, SetMoveDir_Backward);
        Seq_GoBackward.InsertCallback(GameParam.BACKWARD_DURATION, SetMoveDir_Forward);
    }

    void SetMoveDir_Backward() {
        currentSpeed = startingSpeed;
        SetMoveDirTo(-0.75f);
    }

    void SetMoveDir_Forward() {
        currentSpeed = startingSpeed;
        SetMoveDirTo(1);
    }

    Tween movingTween;
    /// <summary>
    /// Each call kills the running tween and eases from the current value to the target over
    /// setMoveDirTime, 0.5 seconds, with InSine.
    /// </summary>
    void SetMoveDirTo (float target) {

        if (movingTween != null && movingTween.IsActive()) {
            movingTween.Kill();
        }

        movingTween =
        DOTween.To(() => currentMoveDir, x => currentMoveDir = x, target, setMoveDirTime)
            .SetEase(setMoveDirEase);
    }
}
