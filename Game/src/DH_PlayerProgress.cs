/*
 * Serializable save record for one player, stored as JSON by CT_GameManager: balances, owned cars,
 * per-car and per-achievement status lists, settings and the free-cash timer. Achievement_Progress
 * and Achievement_Status are parallel lists indexed by achievement ID, and CarProgress_Status runs
 * parallel to the car database. The free-cash timer works through LeftTime, counted down by
 * CheckIsHaveFreeCash from LastTimeAppsOpen and reloaded by ClaimFreeCash with a wait that grows
 * with TotalClaimFreeCash.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Fentaza.Analytics;

[System.Serializable]
public class DH_PlayerProgress
{
    public string lastSessionDate;
    public int equiped_car_index;
    public int LastCityIndex;
    public int TotalClaimFreeCash;
    public int lastCarCount;

    public GAME_PROGRESS_STATE Game_State;

    public float Player_Reputation = 0;
    public float Player_KadoPoint = 0;
    public float Player_Cash = 0;
    public float Player_Gold = 0;

    public bool is_new_data;
    public bool is_have_good_guy_gold;
    public bool is_restored_purchase;

    public bool Setting_Music;
    public bool Setting_SFX;
    public bool Setting_Shadow;

    public bool isHaveNewCars;

    public bool isHaveFreeCash;
    public string LastTimeAppsOpen;
    /// <summary>
    /// Kept as a string; CheckIsHaveFreeCash parses it when it is not empty.
    /// </summary>
    public string ExpectedNotifTime;
    /// <summary>
    /// Seconds remaining until free cash becomes claimable.
    /// </summary>
    public double LeftTime;
    public List<int> OwnedCarIndex;
    public List<int> Achievement_Progress;
    public List<UNLOCK_STATUS> Achievement_Status;
    public List<int> Collection_Progress;
    public List<UNLOCK_STATUS> CarProgress_Status;

    public DH_PlayerProgress()
    {
        // Newtonsoft calls this constructor before filling fields from JSON, so saved values
        // replace these defaults.
        lastSessionDate = DateTime.Now.Date.ToString();
        OwnedCarIndex = new List<int>();
        Achievement_Progress = new List<int>();
        Achievement_Status = new List<UNLOCK_STATUS>();
        Collection_Progress = new List<int>();

    }

    public void CheckIsHaveFreeCash()
    {
        // Once flagged, the timer stays frozen until ClaimFreeCash clears the flag.
        if (isHaveFreeCash) return;

        // LastTimeAppsOpen must hold a parseable date; CT_GameManager.LoadPlayerProgress stamps it
        // on every load.
        DateTime lastTime = DateTime.Parse(LastTimeAppsOpen);
        DateTime timeNow = DateTime.Now;
        double deltaTime = (timeNow - lastTime).TotalSeconds;
        // Example: LeftTime 300 with 120 seconds since the stamp leaves 180, not yet claimable.
        LeftTime -= deltaTime;
        // Restamped, so the next check counts only the time since this one.
        LastTimeAppsOpen = timeNow.ToString();

        // Any overshoot is clamped to zero so a later claim starts from a clean full wait.
        if (LeftTime <= 0)
        {
            LeftTime = 0;
            LastTimeAppsOpen = DateTime.Now.ToString();
            isHaveFreeCash = true;
            return;
        }

        // EXPECTED NOTIF TIME
        // ------------------------------

        if (string.IsNullOrEmpty(ExpectedNotifTime))
        {
            isHaveFreeCash = false;
        }
        else
        {
            DateTime expTime = DateTime.Parse(ExpectedNotifTime);
            // A notification time already reached also makes cash claimable, even when LeftTime is
            // still above zero.
            if (DateTime.Compare(expTime, DateTime.Now) <= 0)
            {
                isHaveFreeCash = true;
            }
        }
    }

    public void ClaimFreeCash()
    {
        isHaveFreeCash = false;
        // The wait is read before the counter increments: the first claim sets 5 minutes (300 s),
        // the second 15 minutes (900 s).
        LeftTime = 60 * (GET_FREE_CASH_TIME_MINUTES);
        TotalClaimFreeCash++;
    }

    public int GetTotalAvailableCar
    {
        get
        {
            int cars = 0;
            // Counts UNLOCKED and CLAIMED cars; requires CarProgress_Status to have been built.
            for (int i = 0; i < CarProgress_Status.Count; i++)
            {
                if (CarProgress_Status[i] != UNLOCK_STATUS.LOCKED) cars++;
            }

            return cars;
        }
    }

    private float GET_FREE_CASH_TIME_MINUTES
    {
        get
        {
            float result = 1;


            // Claim count maps to minutes: 0 gives 5, 1 gives 15, 2 gives 20, 3 gives 30, and 4 or
            // more give 40.
            switch (TotalClaimFreeCash)
            {
                case 0:
                    result = 5;
                    break;
                case 1:
                    result = 15;
                    break;
                case 2:
                    result = 20;
                    break;
                case 3:
                    result = 30;
                    break;
                default:
                    result = 40;
                    break;
            }

            return result;
        }
    }

    public void AddCar(int index)
    {
        // Duplicates are skipped, so owning a car twice is impossible.
        if (!OwnedCarIndex.Contains(index)) OwnedCarIndex.Add(index);
    }

    public void AddAchievement(int index, DH_Achievement AchievementData, int incremenet = 1)
    {
        // Progress counts only while the status is LOCKED; UNLOCKED, CLAIMED and AVAILABLE entries
        // ignore increments. Example: target 10, progress 9, increment 1 reaches 10, so the notice
        // shows, status becomes UNLOCKED and the analytics event is sent.
        if (Achievement_Status[index] == UNLOCK_STATUS.LOCKED)
        {
            Achievement_Progress[index] += incremenet;
            if (Achievement_Progress[index] >= AchievementData.Unlock_Target)
            {
                CT_Event.UnlockAchievement("Achievement <color=green>" + AchievementData.Title + "</color> Unlocked!!");
                SetAchievement(index, UNLOCK_STATUS.UNLOCKED);

                CT_Event.PushAnalytic(GAME_ANALYTIC.UNLOCK_ACHIEVEMENT, new Dictionary<string, object>
                {
                    {"achievementID", index.ToString()}
                });
            }
        }
    }

    public void SetAchievement(int index, UNLOCK_STATUS status)
    {
        Achievement_Status[index] = status;
    }

    public void AddCollections(int index)
    {
        // Throws if index is past the end of Collection_Progress.
        Collection_Progress[index]++;
    }

    public bool IsHaveUnlockedAchievement
    {
        get
        {
            // True while any achievement is unlocked but not yet claimed.
            bool condition = false;

            for (int i = 0; i < Achievement_Status.Count; i++)
            {
                if (Achievement_Status[i] == UNLOCK_STATUS.UNLOCKED)
                {
                    condition = true;
                    break;
                }
            }

            return condition;
        }
    }



    // DEBUG FUNCTION
    // ------------------------------

    public void AddAllCar(int max)
    {
        // Adds indices 0 to max minus one, skipping ones already owned.
        for (int i = 0; i < max; i++)
        {
            if (!OwnedCarIndex.Contains(i)) OwnedCarIndex.Add(i);
        }

    }

    public void InitAchievements(int achivement_count, int collections_count)
    {
        // Replaces all three lists, discarding existing achievement and collection progress.
        Achievement_Progress = new List<int>();
        Collection_Progress = new List<int>();
        Achievement_Status = new List<UNLOCK_STATUS>();

        for (int i = 0; i < achivement_count; i++)
        {
            Achievement_Progress.Add(0);
            // AVAILABLE SPECIAL STATUS SO THAT IT WON'T SHOW PLUS BUTTON
            Achievement_Status.Add(UNLOCK_STATUS.AVAILABLE);
        }

        for (int i = 0; i < collections_count; i++)
        {
            Collection_Progress.Add(0);
        }
    }
}
