/*
 * Tracks the missions of one run: it creates each CT_Mission, advances the current one every
 * frame, files finished ones and sums their rewards for the UI and results screens. While the
 * object is enabled, CT_Event delivers road pickups to the cash, gold and swag handlers.
 * InitMissions must run first, because it creates the CompletedMission list that FinishMission and
 * every total read. Mission state moves from CreateRandomMission, which sets current_mission,
 * through UpdateDebug, which ages it, to FinishMission, which files it. Each total is recomputed
 * from CompletedMission on every read rather than cached.
 */
using UnityEngine;
using System.Collections.Generic;

public class CT_Controller_Mission : MonoBehaviour {
    public PASSENGER_TYPE current_passanger_type;
    public MISSION_TYPE currentMissionType;

    /// <summary>
    /// Road cash and swag bonuses, kept apart from mission fares and added to them only when the
    /// fare display is refreshed.
    /// </summary>
    public float Collected_Cash;
    public float Collected_Gold;
    public DH_MapData current_map_data;
    public CT_Mission current_mission;
    public List<CT_Mission> CompletedMission;

    private PASSENGER_GENDER newGender;
    private DH_PassangerData newPassanger;

    /// <summary>
    /// Starts at -1 so the first passenger draw accepts any index.
    /// </summary>
    private int lastPassengerIndex;

    public float debugTotal_remainingTime;

    /// <summary>
    /// Each subscription is paired with a removal in OnDisable, so the static events stop calling a
    /// disabled or destroyed controller.
    /// </summary>
    private void OnEnable() {
        CT_Event.OnGetCashE += OnGetCashE;
        CT_Event.OnGetGoldE += OnGetGoldE;
        CT_Event.OnGetSwagE += OnGetSwagE;
    }

    private void OnDisable() {
        CT_Event.OnGetCashE -= OnGetCashE;
        CT_Event.OnGetGoldE -= OnGetGoldE;
        CT_Event.OnGetSwagE -= OnGetSwagE;
    }

    /// <summary>
    /// Needs current_map_data to be set. The displayed fare is filed mission fares plus collected
    /// cash plus time bonuses, each total truncated to int.
    /// </summary>
    private void OnGetCashE() {
        Collected_Cash += current_map_data.GetCashFromRoad;

        CT_UIM_GameView.Instance.UpdateTotalFare(GetTotalMissionReward + Collected_Cash +
            GetTotalBonus_RemainingTime);
    }
    private void OnGetGoldE() {
        // Gold is counted one per pickup and never enters the fare display.
        Collected_Gold += 1;
    }
    private void OnGetSwagE() {
        Collected_Cash += current_map_data.GetSwagBonus();

        CT_UIM_GameView.Instance.UpdateTotalFare(GetTotalMissionReward + Collected_Cash +
            GetTotalBonus_RemainingTime);
    }

    #region Initialization
    /// <summary>
    /// Replacing CompletedMission with a new list, rather than clearing it, leaves any list
    /// reference taken earlier unchanged.
    /// </summary>
    public void InitMissions()
    {
        Collected_Cash = 0;
        Collected_Gold = 0;

        current_mission = null;
        CompletedMission = new List<CT_Mission>();
        lastPassengerIndex = -1;
    }
    #endregion
    //---------------------
    public void CreateRandomMission(Vector3 car_post, Vector3 drop_post, int combo_count, MISSION_TYPE mission_type, float extra_time)
    {
        // A new passenger is drawn only when there is no mission yet or the previous one was a
        // drop-off. After a RECEIVE_CUSTOMER mission, the next mission keeps the same passenger,
        // type and gender.
        if(current_mission == null || current_mission._mission_type == MISSION_TYPE.DROP_OFF)
        { 
            newGender = RandomGender();
            // The cast treats PASSENGER_TYPE values as 0 to count-1.
            current_passanger_type = (PASSENGER_TYPE)UniqueRandomPassengerIndex;
            newPassanger = CT_GameManager.Instance.Passanger_Database.GetPassangerType(current_passanger_type, newGender);
        }

        currentMissionType = mission_type; //Set Current Mission Type
        current_mission = new CT_Mission(car_post, drop_post, combo_count, current_passanger_type, newGender, current_map_data, mission_type, extra_time);

        // The fare sent is the one the CT_Mission constructor just computed.
        CT_Event.InitPassenger(newPassanger, current_mission.missionFare, mission_type);

        ///IntroductionDialogue///
        if (mission_type == MISSION_TYPE.RECEIVE_CUSTOMER)
            CT_Event.DoPassengerShout(VO_GAME_STATE.REQUEST_TAXI);
        else
            CT_Event.DoPassengerShout(VO_GAME_STATE.ON_PICKED_UP);
    }

    private PASSENGER_GENDER RandomGender()
    {
        // Unity's integer Random.Range excludes its maximum, so gend is 0 to 9. Values 5 to 9 give
        // male and 0 to 4 female, an even split.
        float gend = Random.Range(0, 10);
        if (gend >= 5)
        {
            return PASSENGER_GENDER.MALE;
        }
        else { return PASSENGER_GENDER.FEMALE; }
    }

    //This is randominng
    private int UniqueRandomPassengerIndex
    {
        get
        {
            int returnData = 0;
            while (true)
            {
                // The range spans every name in PASSENGER_TYPE.
                returnData = Random.Range(0, System.Enum.GetNames(typeof(PASSENGER_TYPE)).Length);
               
                // Redraws until the result differs from the previous passenger, so the same type
                // never comes twice in a row.
                if (returnData != lastPassengerIndex) break;
            }
            lastPassengerIndex = returnData;
            return returnData;
        }
    }
    //---------------------
    public void FinishMission()
    {
        // Each passenger type adds one to its own achievement counter. Any other type adds
        // nothing.
        switch (current_mission._passenger_type) {
            case PASSENGER_TYPE.CITIZEN:
                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Citizen_Driver, 1);
                break;
            case PASSENGER_TYPE.EMPLOYEE:
                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Employee_Friend, 1);
                break;
            case PASSENGER_TYPE.TOURIST:
                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Tourist_Guide, 1);
                break;
            case PASSENGER_TYPE.CELEBRITY:
                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Diva_Chauffeur, 1);
                break;
            case PASSENGER_TYPE.OFFICIALS:
                CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Official_Steersman, 1);
                break;
            default:
                break;
        }

        // Only drop-offs count as transported passengers and trigger the arrival line.
        if (current_mission._mission_type == MISSION_TYPE.DROP_OFF) {
            CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.First_Passenger, 1);
            CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Transporter, 1);

            CT_Event.DoPassengerShout(VO_GAME_STATE.ON_ARRIVED); //On Arrived Dialogue
        }

        // Missions of both types are filed, so totals that don't filter by type include pickup
        // missions too.
        CompletedMission.Add(current_mission);

        //THIS IS UI
        CT_UIM_GameView.Instance.UpdateTotalFare(GetTotalMissionReward + Collected_Cash + GetTotalBonus_RemainingTime);

        debugTotal_remainingTime = GetTotal_RemainingTime;
    }

    //---------------------
    #region GetTotal Data 
    public int GetTotalKadoPoint {
        // Maps the drop-off count to tiers: 0 gives 0, 1 gives 10, 2 gives 15, 3 gives 20, 4–5
        // give 25, 6–7 give 35, 8–10 give 50, and 11 or more give 75. For example, 7 drop-offs
        // give 35.
        get {
            int kadoPoint = 0;

            int totalMission = GetTotalMission;
            if(totalMission >= 1 && totalMission < 2) {
                kadoPoint = 10;
            }
            else if(totalMission >= 2 && totalMission < 3) {
                kadoPoint = 15;
            }
            else if(totalMission >= 3 && totalMission < 4) {
                kadoPoint = 20;
            }
            else if (totalMission >= 4 && totalMission < 6) {
                kadoPoint = 25;
            }
            else if (totalMission >= 6 && totalMission < 8) {
                kadoPoint = 35;
            }
            else if (totalMission >= 8 && totalMission < 11) {
                kadoPoint = 50;
            }
            else if (totalMission >= 11) {
                kadoPoint = 75;
            }

            return kadoPoint;
        }
    }

    /// <summary>
    /// Counts drop-off missions only, so a pickup followed by its drop-off counts once.
    /// </summary>
    public int GetTotalMission {
        get {
            int totalMission = 0;
            for (int i = 0; i < CompletedMission.Count; i++)
            {
                if(CompletedMission[i]._mission_type == MISSION_TYPE.DROP_OFF)
                {
                    totalMission += 1;
                }
            }
            return totalMission;
        }
    }
    public int GetTotal_Gender_From_Missions(PASSENGER_GENDER gender) {
        int totalGender = 0;
        for (int i = 0; i < CompletedMission.Count; i++) {
            // Counts drop-offs only, matching GetTotalMission.
            if (CompletedMission[i]._mission_type == MISSION_TYPE.DROP_OFF && CompletedMission[i]._passenger_gender == gender) {
                totalGender += 1;
            }
        }
        return totalGender;
    }



    public int GetTotalMissionReward {
        get {
            // Sums in float and truncates once at the end: fares 12.6 and 8.7 give 21, not 20.
            float total_reward = 0;
            for(int i = 0; i < CompletedMission.Count; i++) {
                total_reward += CompletedMission[i].missionFare;
            }

            return (int)total_reward;
        }
    }
    public int GetTotalBonus_RemainingTime {
        get {
            // Missions finished with no time left add 0, as GetBonusFromTime returns 0 for them.
            float total_bonus = 0;
            for(int i = 0; i < CompletedMission.Count; i++) {
                total_bonus += CompletedMission[i].GetBonusFromTime;
            }

            return (int)total_bonus;
        }
    }
    
    
    public float GetTotal_RemainingTime
    {
        get {
            // Raw sum with no clamping, so a mission filed with negative remaining time lowers the
            // total.
            float total_time = 0;
            for(int i = 0; i < CompletedMission.Count; i++) {
                    total_time += CompletedMission[i].remainingMissionTime;
            }

            return total_time;
        }
    }

    public int GetTotalRep {
        get {
            // Each mission's reputation is 0 unless it was filed with time left.
            float total_rep = 0;
            for(int i =0; i < CompletedMission.Count; i++) {
                    total_rep += CompletedMission[i].GetRepPoint;
            }
            return (int)total_rep;
        }
    }
    #endregion

    //Debugの為、Update
    public void UpdateDebug(Vector3 car_post) {
       if(current_mission != null) {
            // Advances the current mission by the frame time and refreshes the distance and time
            // display.
            current_mission.UpdateValue(car_post, Time.deltaTime);

            // Running out of time ends the run as a game over.
            if(current_mission.remainingMissionTime <= 0) {
                CT_Event.EndGame(GAME_END_TYPE.GAME_OVER);
            }
       }
    }

    private void DebugLog(string msg) {
      // Logs as a warning with this object as context, so clicking the entry in the Unity console
      // selects it.
      Debug.LogWarning("<color=green>"+msg+"</color>",gameObject);
    }

}
