/*
 * Central singleton that loads the static game databases and the player's saved progress, then
 * applies changes to that progress: currencies, reputation, cars, achievements, settings and the
 * free-cash timer. Start loads the databases before the progress because progress loading and car
 * status regeneration index into the car and map data. Changes go to the in-memory
 * DH_PlayerProgress and reach ObscuredPrefs as JSON only when SavePlayerProgress runs, which some
 * methods call themselves and others leave to their callers. Most mutators also raise CT_Event
 * notifications so the UI can refresh.
 */
using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;
using System;
using KadoSaku.Api;
using CodeStage.AntiCheat.ObscuredTypes;
using Fentaza.Ads;
public class CT_GameManager : MonoBehaviour
{
    #region SINGLETON
	// ------------------------------

    public static CT_GameManager Instance;

    void Awake()
    {
        // Set in Awake so other components can use it from Start onward; a second instance would
        // overwrite the reference.
        Instance = this;
    }

    #endregion

	// EVENT SUBSCRIBE
	// ------------------------------

    void OnEnable()
    {
	    // Both automatic and manual login results go through the same handler.
	    KS.Authentication.onAutoLoginCompleteEvent += OnLoginKadosaku;
	    KS.Authentication.onLoginEvent += OnLoginKadosaku;

        // Unsubscribed again in OnDisable, so re-enabling the object does not register the handler
        // twice.
        CT_Event.OnClaimFreeCashE += ClaimFreeCash;

    }

    void OnDisable()
    {
	    KS.Authentication.onAutoLoginCompleteEvent -= OnLoginKadosaku;
	    KS.Authentication.onLoginEvent -= OnLoginKadosaku;

        CT_Event.OnClaimFreeCashE -= ClaimFreeCash;
    }

    void OnLoginKadosaku ( IActionResult result ) {
		// Records whether login succeeded; GiveKadoPoint reads this flag, and the ad caching below
		// runs regardless of the outcome.
		isLoginKS = result.IsSuccess;

		TTAds.RewardedVideo.Cache();
		TTAds.Interstitial.Cache();

        // UPDATE STATUS BAR
        CT_Event.UpdateStatusBar();
    }

    void Start()
    {
        // Databases first: LoadPlayerProgress builds the equipped car's mesh and
        // ResetPlayerProgress regenerates car statuses, and both read CarSetting_Database.
        LoadGameDatabase();
        LoadAllData();
    }

    /// <summary>
    /// Refreshes car statuses, the new-day flag and the free-cash flag in that order, then saves
    /// once at the end.
    /// </summary>
    public void UpdateAppsDuration()
    {
        RegenerateCarProgressStatus();
        CheckIsThisNewDay();

        PlayerProgress.CheckIsHaveFreeCash();

        SavePlayerProgress();
    }

    public void SaveNotifTime(string expected_time)
    {
        Debug.Log("expected_time " + expected_time);
        // Stored as a string and later read with DateTime.Parse in CheckIsHaveFreeCash, so it must
        // be in a format that parse accepts.
        PlayerProgress.ExpectedNotifTime = expected_time;
        PlayerProgress.CheckIsHaveFreeCash();
        SavePlayerProgress();
    }

    void ClaimFreeCash()
    {
        // Unity's integer Random.Range excludes the upper bound, so this yields 50 to 99; after
        // the multiply the reward is 5000 to 9900 cash.
        int cashAmount = UnityEngine.Random.Range(50, 100);

        cashAmount *= 100;

        CT_UIM_PopWindow.Instance.Show_Ok_Dialog("You Got " + cashAmount + " Cash!!", 0.2f, null, "Ok");

        GiveCash(cashAmount);

        // Resets the free-cash countdown and bumps the claim counter, which lengthens the next
        // wait, and the result is saved right away.
        PlayerProgress.ClaimFreeCash();
        SavePlayerProgress();
    }

	// ------------------------------
    public bool isFreshData;
    /// <summary>
    /// Set to true by CheckIsThisNewDay; nothing in this class sets it back to false.
    /// </summary>
    public bool IsNewDay;

    [HideInInspector] public bool isLoginKS;
    [HideInInspector] public bool isTutorial;

    public bool IsDevelopmentTimeLine{
		get {
			// Returns a constant false, so CT_CheatEnabler ignores every tap.
			return false;
		}
    }

    public void GiveGoldLicense()
    {
        // Uses the IAP entry at index 8; its content types and values are parallel arrays, so the
        // values array must be at least as long as the types array.
        DH_IAP_Data license_19k = IAP_Database.IAP_DATA[8];

        for (int i = 0; i < license_19k.GetContentTypes.Length; i++)
        {
            GiveReward(license_19k.GetContentTypes[i], license_19k.GetContentValues[i]);
        }

        // Only marks the restore flag; nothing is saved here.
        PlayerProgress.is_restored_purchase = true;
    }

    #region DATA_AND_ASSET
    // ------------------------------


    public TextAsset PlayerProgressData;

    public CT_MapDatabase Map_Database;
    public CT_CarSettingDatabase CarSetting_Database;
    public CT_PassangerDatabase Passanger_Database;
    public CT_IAP_Database IAP_Database;
    public CT_Achievement Achievement_Data;
    public CT_PassengerVoDatabase VO_Database;

    public DH_PlayerProgress PlayerProgress;

    /// <summary>
    /// IDs are kept as a JSON string array under the key "LateGoogleAchievementsID" in
    /// ObscuredPrefs, separate from the player progress save.
    /// </summary>
    public List<string> LateGoogleAchievementsID;

    public string SavedDataName = "Saved_PlayerProgress";

    void LoadAllData()
    {
        if (isFreshData)
        {
            // Wipes all ObscuredPrefs keys, both the saved progress and the late achievement IDs,
            // so loading falls back to the defaults.
            CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.DeleteAll();
        }

        isTutorial = false;
        LoadPlayerProgress();

        // LOAD LATE ACHIEVEMENT ID
        LoadLateAchievementsID();
    }

    public void LoadGameDatabase()
    {
        Achievement_Data.LoadData();
        Map_Database.LoadData();
        CarSetting_Database.LoadData();
        Passanger_Database.LoadData();
        IAP_Database.LoadData();
        VO_Database.LoadData();
    }

    void LoadLateAchievementsID()
    {

        if (ObscuredPrefs.HasKey("LateGoogleAchievementsID"))
        {
            string json = ObscuredPrefs.GetString("LateGoogleAchievementsID");
            // Without a stored key the list starts empty, so Add and Check can be called without a
            // null check.
            LateGoogleAchievementsID = JsonConvert.DeserializeObject<List<string>>(json);
        }
        else
        {
            LateGoogleAchievementsID = new List<string>();
        }

    }

    public void AddLateAchievementID(string achievement_id)
    {
        // Duplicates are allowed; every add rewrites the whole list to storage.
        LateGoogleAchievementsID.Add(achievement_id);
        SaveLateAchievements();
    }

    public void CheckLateAchievementID(string achievement_id)
    {
        if (LateGoogleAchievementsID.Contains(achievement_id))
        {
            // List.Remove drops only the first matching entry, so an ID added twice needs two
            // checks to disappear.
            LateGoogleAchievementsID.Remove(achievement_id);
            SaveLateAchievements();
        }
    }

    void SaveLateAchievements()
    {
        string jsonF = JsonConvert.SerializeObject(LateGoogleAchievementsID);

        ObscuredPrefs.SetString("LateGoogleAchievementsID", jsonF);
        ObscuredPrefs.Save();
    }

    public void LoadPlayerProgress()
    {
        // An existing save wins; otherwise progress is rebuilt from the PlayerProgressData asset.
        if (ObscuredPrefs.HasKey(SavedDataName))
        {
            string json = ObscuredPrefs.GetString(SavedDataName);
            PlayerProgress = JsonConvert.DeserializeObject<DH_PlayerProgress>(json);
        }
        else
        {
            ResetPlayerProgress();
        }

        // Pushes the loaded audio and shadow settings out and builds the equipped car's mesh,
        // which needs CarSetting_Database already loaded.
        CT_Event.SetMusic(PlayerProgress.Setting_Music);
        CT_Event.SetSfx(PlayerProgress.Setting_SFX);
        CT_Event.SetShadow(PlayerProgress.Setting_Shadow);
        CT_Event.GenerateCarMesh(GetCurrentCarData);

        // The free-cash countdown in CheckIsHaveFreeCash measures elapsed time from this stamp.
        PlayerProgress.LastTimeAppsOpen = DateTime.Now.ToString();
    }

    public void ResetPlayerProgress()
    {
        // The defaults are not saved here; they only reach storage at the next SavePlayerProgress.
        PlayerProgress = JsonConvert.DeserializeObject<DH_PlayerProgress>(PlayerProgressData.ToString());
        RegenerateCarProgressStatus();
    }

    public void SavePlayerProgress()
    {
        string json = JsonConvert.SerializeObject(PlayerProgress);

        ObscuredPrefs.SetString(SavedDataName, json);
        ObscuredPrefs.Save();
    }

    /// <summary>
    /// Rebuilds CarProgress_Status so its indices run parallel to CarData: CLAIMED if owned, else
    /// UNLOCKED if the car's requirement is met, else LOCKED.
    /// </summary>
    public void RegenerateCarProgressStatus()
    {
        PlayerProgress.CarProgress_Status = new List<UNLOCK_STATUS>();

        for (int i = 0; i < CarSetting_Database.CarData.Count; i++)
        {
            if (IsThisCarOwned(i))
            {
                PlayerProgress.CarProgress_Status.Add(UNLOCK_STATUS.CLAIMED);
            }
            else
            {
                if (IsThisCarAvailable(i))
                {
                    PlayerProgress.CarProgress_Status.Add(UNLOCK_STATUS.UNLOCKED);
                }
                else
                {
                    PlayerProgress.CarProgress_Status.Add(UNLOCK_STATUS.LOCKED);
                }


            }
        }

        // Example: lastCarCount 2 and three non-locked cars now gives isHaveNewCars true and
        // lastCarCount 3; the flag is never cleared here.
        if (PlayerProgress.lastCarCount < PlayerProgress.GetTotalAvailableCar)
        {
            PlayerProgress.isHaveNewCars = true;
        }

        PlayerProgress.lastCarCount = PlayerProgress.GetTotalAvailableCar;
    }

    public void CheckIsThisNewDay()
    {
        if (string.IsNullOrEmpty(PlayerProgress.lastSessionDate))
        {
            // An empty date counts as a first session: it is stored and the day is treated as new.
            PlayerProgress.lastSessionDate = DateTime.Now.Date.ToString();
            IsNewDay = true;

            return;
        }

        DateTime dateOld = DateTime.Parse(PlayerProgress.lastSessionDate);
        // Compares calendar dates: a stored date of yesterday gives Days 1 and sets IsNewDay, even
        // if less than 24 hours have passed.
        int day = (DateTime.Now.Date - dateOld).Days;
        if (day >= 1)
        {
            IsNewDay = true;
        }
    }

    #endregion

    #region DATA_HELPER
    // ------------------------------
    public DH_MapData	GetCurrentMapData { get{
		// Throws if LastCityIndex is outside the city list.
		return Map_Database.CityData[PlayerProgress.LastCityIndex];
	} }
    public string GetCurrentCarName { get{ 
			return GetCurrentCarData.Car_Name;
		} }
	public DH_CarData GetCurrentCarData { get{ 
			return CarSetting_Database.GetCarData (PlayerProgress.equiped_car_index);
		} }

    public void SetTimeScale(float value)
    {
        // During the tutorial the time scale requests are ignored.
        if (isTutorial) return;

        Time.timeScale = value;
    }

    public void SetGameState(GAME_PROGRESS_STATE target_State)
    {
        PlayerProgress.Game_State = target_State;
    }

    public void AddAchievement(ACHIEVEMENT_LIST achievement_type, int increment = 1)
    {
        // The enum value doubles as the index into both AchievementList and the player's
        // achievement lists.
        int achievement_id = (int)achievement_type;
        DH_Achievement achievementData = Achievement_Data.AchievementList[achievement_id];

        PlayerProgress.AddAchievement(achievement_id, achievementData, increment);
    }

    public int GetAchievementTargetPoint(ACHIEVEMENT_LIST achievement_type)
    {
        int achievement_id = (int)achievement_type;
        return Achievement_Data.AchievementList[achievement_id].Unlock_Target;
    }

    public void ClaimAchievement(int achievement_id, System.Action<string> callback)
    {
        DH_Achievement achievementData = Achievement_Data.AchievementList[achievement_id];
        // The three reward grants each raise a status bar update, and GiveKadoPoint skips zero
        // amounts or a logged-out player.
        GiveCash(achievementData.Reward_Soft_Currency);
        GiveGold(achievementData.Reward_Hard_Currency);
        GiveKadoPoint(achievementData.Reward_KadoSaku);
        Achievement_Data.GPGTriggerAchievement(achievementData.GPGS_ID);

        CT_Event.PushAnalytic(GAME_ANALYTIC.CLAIM_ACHIEVEMENT, new Dictionary<string, object>
        {
            {"achievementID", achievement_id},
            {"poinsClaimed", achievementData.Reward_KadoSaku}
        });

        // CLAIMED takes the entry out of the LOCKED state, so PlayerProgress.AddAchievement no
        // longer counts it.
        PlayerProgress.SetAchievement(achievement_id, UNLOCK_STATUS.CLAIMED);

        // Only rewards above zero are listed, one per line.
        string claim_text = "You Get : \n";
        if (achievementData.Reward_Soft_Currency > 0)
        {
            claim_text += achievementData.Reward_Soft_Currency + " Cash \n";
        }

        if (achievementData.Reward_Hard_Currency > 0)
        {
            claim_text += achievementData.Reward_Hard_Currency + " Gold \n";
        }

        if (achievementData.Reward_KadoSaku > 0)
        {
            claim_text += achievementData.Reward_KadoSaku + " Kado Poin \n";
        }

        CT_Event.UpdateStatusBar();

        // The callback must be non-null; progress is not saved in this method.
        callback(claim_text); 
    }

    public void AddGameResult(float rep, int kado, float cash)
    {
        GiveReputation(rep);
        GiveKadoPoint(kado);
        GiveCash(cash);

        // Saves once after the three grants rather than in each of them.
        SavePlayerProgress();
    }

    // SPECIAL EVENTS
    // ------------------------------

    public void GoodGuyGold()
    {
        // Only equipped car indices 1 and 2 qualify.
        bool is_car_valid = PlayerProgress.equiped_car_index > 0 && PlayerProgress.equiped_car_index < 3;

        if (is_car_valid && PlayerProgress.is_have_good_guy_gold)
        {
            CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Wow, You Have Talent, Here some gold!! Go Get An Awesome Blue Taxi",
            0.5f, OnGetGoodGuyGold, "Ok");
        }
    }

    void OnGetGoodGuyGold()
    {
        // Clearing the flag means the 27 gold can be granted only once per save; progress is not
        // saved here.
        PlayerProgress.is_have_good_guy_gold = false;
        GiveGold(27);
        CT_Event.CheckGameNotif();
    }

    public void GiveReputation(float value)
    {
        PlayerProgress.Player_Reputation += value;
        // Each reputation gain may unlock the next city.
        Map_Database.CheckMapStatus();
        CT_Event.UpdateStatusBar();


    }

    public void GiveKadoPoint(int value)
    {
        // Zero or negative amounts and a logged-out player get nothing, and no achievement is
        // triggered.
        if ( value <= 0 ) return;
        if ( !isLoginKS ) return;
        
        Achievement_Data.KSTriggerAchievement(GameParam.GetKadoPoinAchievementID(value));
        PlayerProgress.Player_KadoPoint += value;
        CT_Event.UpdateStatusBar();
    }

    public void GiveCash(float value)
    {
        // No bounds check, so a negative value lowers the balance.
        PlayerProgress.Player_Cash += value;
        CT_Event.UpdateStatusBar();
    }

    public void GiveGold(float value)
    {
        PlayerProgress.Player_Gold += value;
        CT_Event.UpdateStatusBar();
    }


    // GRAPHIC AND SOUND UTILITY
    // ------------------------------

    public void SetMusic(bool val)
    {
        // Each setting change is stored in progress and broadcast, but persists only when progress
        // is next saved.
        PlayerProgress.Setting_Music = val;
        CT_Event.SetMusic(val);
    }

    public void SetSfx(bool val)
    {
        PlayerProgress.Setting_SFX = val;
        CT_Event.SetSfx(val);
    }

    public void SetShadow(bool val)
    {
        PlayerProgress.Setting_Shadow = val;
        CT_Event.SetShadow(val);
    }

    // IAP REWARD
    // ------------------------------

    public void GiveReward(string reward_name, string reward_value)
    {
        // float.Parse and int.Parse throw on text they cannot read; unknown currency names fall to
        // the default and grant nothing.
        switch (CT_Utility.GetCurrency(reward_name))
        {
            case CURRENCY.SOFT_CURRENCY:
                Debug.Log("IAP GIVE CASH");
                GiveCash(float.Parse(reward_value));
                break;
            case CURRENCY.HARD_CURRENCY:
                Debug.Log("IAP GIVE GOLD");
                GiveGold(float.Parse(reward_value));
                break;
            case CURRENCY.CAR:
                Debug.Log("IAP GIVE CAR");
                UnlockCar(int.Parse(reward_value));
                break;
            default:
                break;
        }
    }

    // CAR UTILITY
    // ------------------------------

    public bool IsThisCarOwned(int car_index)
    {
        bool result = false;
        if (PlayerProgress.OwnedCarIndex.Contains(car_index)) result = true;
        return result;
    }

    public int GetCarPrice(int car_index)
    {
        return CarSetting_Database.GetCarData(car_index).Car_Price;
    }

    public CURRENCY GetCarPriceCurrency(int car_index)
    {

        return CarSetting_Database.GetCarData(car_index).GetCarPriceCurrency;
    }


    // ------------------------------
    public bool IsThisCarAvailable(int car_index)
    {
        // Unlock_Value is read per requirement: a city index for UNLOCK_MAP, a reputation amount
        // for MIN_REP, a car count for OWN_CAR; any other requirement yields false.
        bool result = false;
        DH_CarData carData = CarSetting_Database.GetCarData(car_index);
        switch (carData.GetUnlockCarRequirement)
        {
            case UNLOCK_CAR_REQ.UNLOCK_MAP:
                if (CurrentUnlockedMap >= carData.Unlock_Value)
                {
                    result = true;
                }

                break;
            case UNLOCK_CAR_REQ.MIN_REP:

                if (PlayerProgress.Player_Reputation >= carData.Unlock_Value)
                {
                    result = true;
                }
                break;
            case UNLOCK_CAR_REQ.OWN_CAR:

                if (PlayerProgress.OwnedCarIndex.Count >= carData.Unlock_Value)
                {
                    result = true;
                }
                break;
            default:
                break;
        }

        return result;
    }

    public string GetUnlockMethod(int car_index)
    {
        string result = string.Empty;
        DH_CarData carData = CarSetting_Database.GetCarData(car_index);

        switch (carData.GetUnlockCarRequirement)
        {
            case UNLOCK_CAR_REQ.UNLOCK_MAP:
                // Unlock_Value is used as a CityData index here, so it must be within the city
                // list.
                result = "Unlock Map " + Map_Database.CityData[carData.Unlock_Value].MapName + " To Unlock This Car";
                break;
            case UNLOCK_CAR_REQ.MIN_REP:
                result = "Get " + carData.Unlock_Value + "Reps To Unlock This Car";
                break;
            case UNLOCK_CAR_REQ.OWN_CAR:
                result = "Own " + carData.Unlock_Value + "Cars To Unlock This Car";
                break;
            default:
                break;
        }

        return result;
    }

    /// <summary>
    /// Highest city index whose Unlock_REP is at or below the player's reputation. Example:
    /// Unlock_REP 0, 100, 500 with reputation 150 gives 1; if none qualifies the result is 0.
    /// </summary>
    public int CurrentUnlockedMap
    {
        get
        {
            int result = 0;
            for (int i = 0; i < Map_Database.CityData.Count; i++)
            {
                if (PlayerProgress.Player_Reputation >= Map_Database.CityData[i].Unlock_REP)
                {
                    result = i;
                }
            }
            return result;
        }
    }

    /// <summary>
    /// Cash or gold is compared with Car_Price according to the car's currency; any other currency
    /// gives false.
    /// </summary>
    public bool IsCanBuyThisCar(int car_index)
    {
        bool result = false;
        DH_CarData carData = CarSetting_Database.GetCarData(car_index);
        switch (carData.GetCarPriceCurrency)
        {
            case CURRENCY.SOFT_CURRENCY:
                if (PlayerProgress.Player_Cash >= carData.Car_Price)
                {
                    result = true;
                }
                break;
            case CURRENCY.HARD_CURRENCY:
                if (PlayerProgress.Player_Gold >= carData.Car_Price)
                {
                    result = true;
                }
                break;
            default:
                break;
        }
        return result;
    }

    /// <summary>
    /// Same test as the index overload, for a car object already in hand.
    /// </summary>
    public bool IsCanBuyThisCar(DH_CarData TargetCar)
    {
        bool result = false;
        switch (TargetCar.GetCarPriceCurrency)
        {
            case CURRENCY.SOFT_CURRENCY:
                if (PlayerProgress.Player_Cash >= TargetCar.Car_Price)
                {
                    result = true;
                }
                break;
            case CURRENCY.HARD_CURRENCY:
                if (PlayerProgress.Player_Gold >= TargetCar.Car_Price)
                {
                    result = true;
                }
                break;
            default:
                break;
        }
        return result;
    }

    public void BuyCar(int car_index)
    {
        // An owned car costs nothing and the method returns before any analytics event.
        if (PlayerProgress.OwnedCarIndex.Contains(car_index)) return;
        DH_CarData carData = CarSetting_Database.GetCarData(car_index);
        // Stays 0 for currencies other than cash and gold, which are reported as zero spend.
        var spentValue = 0;

        switch (carData.GetCarPriceCurrency)
        {
            case CURRENCY.SOFT_CURRENCY:
                spentValue = carData.Car_Price;
                // The balance is not checked here; IsCanBuyThisCar performs that test.
                PlayerProgress.Player_Cash -= carData.Car_Price;
                break;
            case CURRENCY.HARD_CURRENCY:
                spentValue = carData.Car_Price;
                PlayerProgress.Player_Gold -= carData.Car_Price;
                break;
            default:
                break;
        }

        // GiveCar also equips the car and marks its status CLAIMED.
        GiveCar(car_index);

        CT_Event.PushAnalytic(GAME_ANALYTIC.BUY_CAR, new Dictionary<string, object>
        {
            {"carID", car_index},
            {"spentCash", spentValue},
            {"type", carData.GetCarPriceCurrency.ToString()}
        });
    }

    // DEBUG UTILITY
    // ------------------------------

    public void DebugUnlockAllCar()
    {
        for (int i = 0; i < CarSetting_Database.CarData.Count; i++)
        {
            // AddCar skips indices already owned, yet the collector achievement below is
            // incremented only once for the whole batch.
            PlayerProgress.AddCar(i);
        }

        CT_Event.UpdateStatusBar();
        CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Vehicle_Collector);
    }

    public void DebugUnlockAllAhievement()
    {
        // The loop is bounded by Achievement_Status, so Achievement_Progress must be at least as
        // long.
        for (int i = 0; i < PlayerProgress.Achievement_Status.Count; i++)
        {
            PlayerProgress.Achievement_Progress[i] = 10000;
            PlayerProgress.Achievement_Status[i] = UNLOCK_STATUS.UNLOCKED;
        }
    }

    // SET
    // ------------------------------
    public void GiveCar(int car_index)
    {
        PlayerProgress.AddCar(car_index);
        // A bought or granted car is equipped at once, unlike UnlockCar.
        EquipCar(car_index);
        CT_Event.UpdateStatusBar();
        CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Vehicle_Collector);

        // CarProgress_Status must already cover car_index, which RegenerateCarProgressStatus
        // ensures for every car in the database.
        PlayerProgress.CarProgress_Status[car_index] = UNLOCK_STATUS.CLAIMED;
    }

    /// <summary>
    /// Grants a car from a purchase reward without changing the equipped car.
    /// </summary>
    void UnlockCar(int car_index) {
        PlayerProgress.AddCar(car_index);
        CT_Event.UpdateStatusBar();
        CT_GameManager.Instance.AddAchievement(ACHIEVEMENT_LIST.Vehicle_Collector);

        PlayerProgress.CarProgress_Status[car_index] = UNLOCK_STATUS.CLAIMED;
    }

    public void EquipCar(int car_index)
    {
        // Ownership is not checked before equipping.
        PlayerProgress.equiped_car_index = car_index;
        CT_Event.OnChangeCar();
    }

    public static CT_GameManager FromString(string s)
    {
        CT_GameManager playerData = new CT_GameManager();
        Debug.Log("[CT_PlayerProgres] FromString() =  " + s);
        return playerData;
    }

    public byte[] ToBytes()
    {
        string json = JsonConvert.SerializeObject(PlayerProgress);

        Debug.Log("[CT_PlayerProgres] ToBytes() -> PlayerProgress.ToString() =  " + json);

        // Encodes the progress JSON with the platform's default text encoding.
        return System.Text.Encoding.Default.GetBytes(json);
    }

    public static CT_GameManager FromBytes(byte[] b)
    {
        return CT_GameManager.FromString(System.Text.Encoding.Default.GetString(b));
    }

    #endregion
}
