/*
 * Loads the achievement and passenger lists from JSON text assets and forwards achievement
 * triggers by ID to two external manager singletons. LoadData must run before AchievementList is
 * indexed; CT_GameManager.LoadGameDatabase calls it before player progress is loaded.
 */
using Fentaza;
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;

public class CT_Achievement : MonoBehaviour
{
    public TextAsset Data_AchievementList;
    public TextAsset Data_PassangerList;

    public List<DH_Achievement> AchievementList;
    public List<DH_PassangerData> PassangerList;

    public void LoadData()
    {
        // AchievementList is indexed by casting ACHIEVEMENT_LIST values to int, so the JSON array
        // order has to match that enum's order.
        AchievementList = JsonConvert.DeserializeObject<List<DH_Achievement>>(Data_AchievementList.ToString());
        PassangerList = JsonConvert.DeserializeObject<List<DH_PassangerData>>(Data_PassangerList.ToString());
    }

    // KS
    public void KSTriggerAchievement(string achievementID)
    {
        FentazaPlatformManager.Instance.KSTriggerAchievement(achievementID);
    }

    private void KSShowAchievementUI()
    {
        FentazaPlatformManager.Instance.KSShowAchievementList();
    }

    // GPG
    public void GPGTriggerAchievement(string achievementID)
    {
        GPGManager.Instance.GPGTriggerAchievement(achievementID);
    }
}
