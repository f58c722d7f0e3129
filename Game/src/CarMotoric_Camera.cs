/*
 * Moves the camera follow point along local z as the car speeds up, and gives a short slowed-down
 * kick on a hit. While isTransitioning is false, Update maps the engine's current speed onto 0 to
 * maxCamDistance and eases the offset toward it. OnHitSomething stops that easing, pulls the point
 * back by HitOffset and schedules ResetCalc, which restores normal time and easing.
 */
using DG.Tweening;
using UnityEngine;

public class CarMotoric_Camera : MonoBehaviour 
{
    public Transform CameraFollowPoint;

    public bool isTransitioning;
    public float targetZ;
    public float maxCamDistance;
    public float smoothness;
    public Vector3 CameraOffset;

    Tween MoveCamTween;
    public float HitOffset;
    public float AnimTime;

    void Update()
    {
        if (!isTransitioning)
        {
            targetZ = GetValueFromTwoRange(CT_Controller.Instance.mMotor.car_engine.CurrentSpeed, 0, GameParam.UNIVERSAL_MAX_SPEED, 0, maxCamDistance);
            // Each frame this closes a fraction deltaTime * smoothness of the gap; at smoothness 5
            // and 60 frames per second that is about a twelfth.
            CameraOffset.z = Mathf.Lerp(CameraOffset.z, targetZ, Time.deltaTime * smoothness);
            CameraFollowPoint.localPosition = CameraOffset;
        }
    }

    void OnHitSomething()
    {
        isTransitioning = true;
        if (MoveCamTween != null)
        {
            if (MoveCamTween.IsActive())
            {
                MoveCamTween.Kill();
            }
        }
        Time.timeScale = 0.8f;
        targetZ -= HitOffset;
        CameraOffset.z = targetZ;
        CameraFollowPoint.localPosition = CameraOffset;
        // Invoke runs on scaled time, so at 0.8 an AnimTime of 1 lasts 1.25 real seconds. A later hit
        // restarts the wait.
        CancelInvoke("ResetCalc");
        Invoke("ResetCalc", AnimTime);
    }
    void ResetCalc()
    {
        Time.timeScale = 1f;
        isTransitioning = false;
    }

    public DH_CarBaseSetting BaseSetting
    {
        get
        {
            return CT_GameManager.Instance.CarSetting_Database.BaseSetting;
        }
    }

    /// <summary>
    /// The input is divided by the range width without subtracting range_1_min. With a top speed of
    /// 200 and maxCamDistance 10, speed 50 gives 50 / 200 * 10 = 2.5, and the result is rounded to
    /// three decimals through a string.
    /// </summary>
    float GetValueFromTwoRange(float value_on_range_1, float range_1_min, float range_1_max, float range_2_min, float range_2_max)
    {
        float value_on_range_2 = 0;
        float rangeOne = range_1_max - range_1_min;
        float rangeTwo = range_2_max - range_2_min;
        value_on_range_2 = ((value_on_range_1 / rangeOne) * rangeTwo) + range_2_min;

        return float.Parse(value_on_range_2.ToString("F3"));
    }
}
