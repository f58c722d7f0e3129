/*
 * Shows the Google Play Games connect toggle, the achievements entry and a restore-purchase
 * button. SetUpWindow wires these once, then refreshes the view from GPGManager's Authenticated
 * flag; while enabled, the panel also refreshes on the connect event. Turning the toggle on starts
 * authentication, whose callback triggers each achievement ID queued in the game manager; turning
 * it off logs out.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_UIM_Settings_PlayService : MonoBehaviour {
    
    public bool isInitialized = false;  
    public GameObject _item_gpgs;
    public GameObject _item_achievement;

    public UI_Btn_Toggle btnToggle_connect;
    public UI_Btn_Toggle btnToggle_restorePurchase;

    public Button btnAchievement;



    void OnEnable() {
        CT_Event.OnConnectGPGSE += UpdateView;
    
    }

    void OnDisable() {
        CT_Event.OnConnectGPGSE -= UpdateView;
    }

    public void SetUpWindow() {
        if (isInitialized) {
            UpdateView();
        } else {
            InitToggle();
            UpdateView();
        }
    }

    void InitToggle() {

        
        btnToggle_restorePurchase.InitButton(OnButton_RestorePurchase, "Restore");
        
        btnToggle_connect.InitToggle();


        btnToggle_connect.InitToggleCallback(OnToggle_Connect);

        // Clearing first leaves exactly one achievements listener.
        btnAchievement.onClick.RemoveAllListeners();
        btnAchievement.onClick.AddListener(OnAchievement);
        isInitialized = true;

        // Both items start shown; the UpdateView that SetUpWindow calls next hides the
        // achievements item unless the player is authenticated.
        _item_gpgs.SetActive(true);
        _item_achievement.SetActive(true);
    }

    void UpdateView() {
        btnToggle_connect.SetToggle(SingletonMonoBehaviour<GPGManager>.Instance.Authenticated);

        _item_achievement.SetActive(SingletonMonoBehaviour<GPGManager>.Instance.Authenticated);
    }

    void OnToggle_Connect(bool val) {
        Debug.Log("OnToggle_Connect " + val);

        if (val) {
            SingletonMonoBehaviour<GPGManager>.Instance.GPGAuthenticate(onLoginGPGS);
        } else {
            SingletonMonoBehaviour<GPGManager>.Instance.GPGLogout();
        }

        // The view shows Authenticated as it is at this moment; onLoginGPGS does not refresh it.
        UpdateView();
    }

    void onLoginGPGS() {

        if (CT_GameManager.Instance.LateGoogleAchievementsID.Count > 0) {
            // The queued IDs are not removed here, so each login triggers them all again.
            for (int i = 0; i < CT_GameManager.Instance.LateGoogleAchievementsID.Count; i++) {
                SingletonMonoBehaviour<GPGManager>.Instance.GPGTriggerAchievement(CT_GameManager.Instance.LateGoogleAchievementsID[i]);
            }
        }
    }

    void OnButton_RestorePurchase() {
        Debug.Log("OnButton_RestorePurchase ");

        IAPManager.Instance.RestorePurchase();
    }


    void OnToggle_CloudSave(bool val) {
        Debug.Log("OnToggle_CloudSave " + val);

        SingletonMonoBehaviour<GPGManager>.Instance.SaveToCloud(null);
    }

    void OnAchievement() {
        SingletonMonoBehaviour<GPGManager>.Instance.GPGShowAchievementUI();
    }

}
