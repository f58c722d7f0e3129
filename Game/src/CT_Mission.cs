/*
 * Holds one mission from a start point to an end point, with its fare, time limit and the bonuses
 * earned from time left. The constructor computes distance and urgency before SetMission, which
 * reads both, together with the car's extra-time factor. UpdateValue then moves the start point to
 * the car and counts down the remaining time. GetBonusFromTime and GetRepPoint pay only while time
 * is left.
 */
using System;
using UnityEngine;

/// <summary>
/// Serializable, so missions show in the Inspector inside the controller's CompletedMission list.
/// </summary>
[Serializable]
public class CT_Mission {

    public PASSENGER_TYPE _passenger_type;
    public PASSENGER_GENDER _passenger_gender;

    public MISSION_TYPE _mission_type;

    [HideInInspector] public DH_MapData currentCity;
    [HideInInspector] public Vector3 startPoint;
    [HideInInspector] public Vector3 endPoint;
    [HideInInspector] public int combo;

    public float urgency_level;

    public float missionDistance;
    public float missionFare;

    public float missionTime;
    public float DebugDesignatedTime;

    public float currentDistance;

    public float currentMissionTime;
    public float remainingMissionTime;

    public float mission_extra_time_from_car;


    public CT_Mission(Vector3 start, Vector3 end, int combo_count, PASSENGER_TYPE type, PASSENGER_GENDER gender, DH_MapData cityData, MISSION_TYPE mission_type,float extra_time)
    {
        currentCity = cityData;

        startPoint = start;
        endPoint = end;

        combo = combo_count;

        _passenger_type =type;
        _passenger_gender = gender;

        _mission_type = mission_type;

        mission_extra_time_from_car = extra_time;

        // These must be set before SetMission, which reads missionDistance, urgency_level and
        // mission_extra_time_from_car.
        missionDistance = GetDistance;
        currentDistance = GetDistance;

        urgency_level = GetUrgencyLevel(combo_count);
        SetMission();

        DebugDesignatedTime = GetDesignatedTime;

        currentMissionTime = 0f;
    }

    public void SetMission()
    {
        // Without map data, fare and time stay at 0.
        if (currentCity == null) return;
        if (_mission_type == MISSION_TYPE.DROP_OFF)
        {
            // For example, with urgency 1.4, a designated fare of 50 becomes 70. Pickup missions
            // pay the flat Base_Cash instead.
            missionFare = currentCity.GetDesignatedFare(_passenger_type, missionDistance) * urgency_level;
        }
        else
        {
            missionFare = currentCity.Base_Cash;
        }

        // Higher urgency shortens the time, and the car factor scales it. For example, with
        // designated time 60, urgency 1.5 and factor 1.2, the result is 48.
        missionTime = (GetDesignatedTime / urgency_level) * mission_extra_time_from_car;
    }

    float GetDesignatedTime
    {
        get
        {
            return missionDistance * GameParam.TIME_CONSTANT;
        }
    }

    float GetUrgencyLevel(int combo_count)
    {
        float urg_lvl = 0;
        // Combo 0 gives 1.0; combo 3 gives 1 + 0.3 + 0.1 = 1.4.
        if (combo_count == 0)
        {
            urg_lvl = 1 + (combo_count / 10f);
        }
        else
        {
            urg_lvl = 1 + combo_count/10f + 0.1f;
        }
        return urg_lvl;
    }

    float GetDistance
    {
        get
        {
            return Vector3.Distance(startPoint, endPoint);
        }
    }

    public float GetBonusFromTime
    {
        get
        {
            float returnData = 0;
            // remainingMissionTime stays 0 until the first UpdateValue, so a mission never updated
            // earns no bonus. For example, 20 seconds left with Base_Cash 5 gives 10.
            if (remainingMissionTime > 0)
            {
                returnData = remainingMissionTime * 0.1f * currentCity.Base_Cash;
            }

            return returnData;
        }
    }

    public float GetRepPoint
    {
        get
        {
            float returnData = 0;
            if (remainingMissionTime > 0)
            {
                // This equals Base_REP × (1 + 0.1 × (combo−1)): Base_REP 10 at combo 3 gives 12,
                // and at combo 0 gives 9.
                returnData = currentCity.Base_REP + (currentCity.Base_REP * 0.1f * (combo-1));
            }

            return returnData;
        }
    }

    public void DebugValue()
    {
        Debug.Log("<color=magenta> "+DebugString+"</color>");
    }

    public void UpdateValue(Vector3 currentPost,float deltaTime)
    {
        // Overwrites startPoint with the car position, so currentDistance becomes the distance
        // still to go.
        startPoint = currentPost;
        currentDistance =GetDistance;

        currentMissionTime += deltaTime;
        // Not clamped, so this goes negative once elapsed time passes missionTime.
        remainingMissionTime = missionTime - currentMissionTime;

        CT_UIM_GameView.Instance.UpdateView(currentDistance, remainingMissionTime);
    }

    public string DebugString
    {
        get
        {

            return "<color="+DebugColor+">Mission "+ combo + " </color> " + 
                   "\nMission Time : " + missionTime.ToString("0") + 
                   "\nDesignated Time : " + DebugDesignatedTime.ToString("0") +
                   "\nMission Fare : " + missionFare.ToString("0") +
                   "\nMission Distance : " +missionDistance.ToString("0") +
                   "\n==============" +
                   "\nDistance : " + currentDistance.ToString("0") +
                   "\nMission Time : " + currentMissionTime.ToString("0") + 
                   "\nRemaining Time : " + remainingMissionTime.ToString("0.00");
        }
    }

    string DebugColor
    {
        get
        {
            string colorString = "white";
            // Combos 0 to 9 each get their own color, and any other value gets black.
            switch (combo)
            {
                case 9:
                    colorString = "red";
                    break;
                case 8:
                    colorString = "orange";
                    break;
                case 7:
                    colorString = "yellow";
                    break;
                case 6:
                    colorString = "green";
                    break;
                case 5:
                    colorString = "lime";
                    break;
                case 4:
                    colorString = "blue";
                    break;
                case 3:
                    colorString = "magenta";
                    break;
                case 2:
                    colorString = "cyan";
                    break;
                case 1:
                    colorString = "pink";
                    break;
                case 0:
                    colorString = "white";
                    break;
                default:
                    colorString = "black";
                    break;
            }

            return colorString;
        }
    }
}
