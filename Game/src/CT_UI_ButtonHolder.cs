/*
 * Wires the main-menu buttons to navigation, analytics, the sign-in service and the rewarded-video
 * flow. CT_UI_Controller passes itself to InitButton, which stores it as parent and registers the
 * click listeners. The GoTo_ handlers call parent.OnGoToView with a MAIN_UI_STATE and push an
 * A01_GAMEPLAY analytics event naming the button. btnGPGS is tinted by UpdateView, which runs once
 * in InitButton and again whenever CT_Event.OnConnectGPGSE fires while this component is enabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CT_UI_ButtonHolder : MonoBehaviour
{
    /// <summary>
    /// Controller that owns view switching; InitButton assigns it before anything reads it.
    /// </summary>
    CT_UI_Controller parent;
    public Button btnKadosaku;
    public Button btnShop_Car;
    public Button btnShop_IAP;
    public Button btnAchievement;
    public Button btnSetting;
    public Button btnGPGS;
    public Button btnGPGA;
    public Button btnBack;
    public Button btnPlayToMap;
    public Button btnPlay;
    public Button btnFreeCash;

    /// <summary>
    /// Second entry to the rewards view, from the status bar; it shares GoTo_Rewards with
    /// btnKadosaku and differs only in the analytics source it reports.
    /// </summary>
    public Button stats_kadosaku;

    void OnEnable()
    {
        // Retints btnGPGS when the connection event fires; OnDisable removes the handler so a
        // disabled holder is not called.
        CT_Event.OnConnectGPGSE += UpdateView;
    }

    void OnDisable()
    {
        CT_Event.OnConnectGPGSE -= UpdateView;
    }

    /// <summary>
    /// CT_UI_Controller.Start calls this once; each call adds another set of listeners, so a second
    /// call would run every handler twice per click.
    /// </summary>
    public void InitButton(CT_UI_Controller par)
    {
        // Must come first: the method group parent.OnBack below is read when its listener is
        // added, so a null parent would throw there.
        parent = par;

        // The lambdas pass which button was pressed, so GoTo_Rewards can report Main_Menu or
        // Status_Bar as the analytics source.
        btnKadosaku.onClick.AddListener (() => GoTo_Rewards(KADOSAKU_BUTTONS.Main_Menu));
        stats_kadosaku.onClick.AddListener (() => GoTo_Rewards(KADOSAKU_BUTTONS.Status_Bar));


        btnShop_Car.onClick.AddListener (GoTo_Vehicles);
        btnShop_IAP.onClick.AddListener (GoTo_Shop);
        btnAchievement.onClick.AddListener (GoTo_Achievements);
        btnSetting.onClick.AddListener (() => parent.OnGoToView(MAIN_UI_STATE.SETTING));

        btnGPGS.onClick.AddListener (OnGPGS);
        btnGPGA.onClick.AddListener (OnGPGA);
        // Sets the initial tint, since the event subscription only reacts to later connection
        // changes.
        UpdateView ();

        btnPlayToMap.onClick.AddListener (GoTo_Maps);
        // Play logs T03_START_PLAY and plays the click sound, then loads the game scene through
        // the controller without touching the transition lock.
        btnPlay.onClick.AddListener (() => 
            {
                CT_Event.PushAnalytic(GAME_ANALYTIC.T03_START_PLAY, null);
                CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
                parent.OnGoToGame();
            }
        );
        btnBack.onClick.AddListener (parent.OnBack);

        btnFreeCash.onClick.AddListener(OnFreeCash);
    }


    /// <summary>
    /// GPGS 
    /// </summary>
    void UpdateView()
    {
        // White when signed in, grey otherwise; the button stays clickable in both states and
        // OnGPGS decides what a click does.
        if (GPGManager.Instance.Authenticated)
            btnGPGS.image.color = Color.white;
        else
            btnGPGS.image.color = Color.grey;
    }

    void OnGPGA()
    {
        GPGManager.Instance.GPGShowAchievementUI();

    }

    void OnGPGS()
    {
        // A signed-in click asks for confirmation before logging out; a signed-out click starts
        // authentication and passes onLoginGPGS as its callback.
        if (GPGManager.Instance.Authenticated)
        {
            CT_UIM_PopWindow.Instance.Show_YesNo_Dialog("Log out from GPGS ?", onConfirmLogout, 0f, "Log Out", "Cancel");
        }
        else
        {
            GPGManager.Instance.GPGAuthenticate(onLoginGPGS);
        }
    }

    void onConfirmLogout()
    {
        GPGManager.Instance.GPGLogout();
    }

    void onLoginGPGS()
    {
        // Replays each queued achievement ID through the service after sign-in; the list is only
        // read here, not changed.
        if (CT_GameManager.Instance.LateGoogleAchievementsID.Count > 0)
        {
            for (int i = 0; i < CT_GameManager.Instance.LateGoogleAchievementsID.Count; i++)
            {
                GPGManager.Instance.GPGTriggerAchievement(CT_GameManager.Instance.LateGoogleAchievementsID[i]);
            }
        }
    }

    void OnFreeCash()
    {
        // Logs the REQUEST state before asking for a video; the VIEW state is logged later by
        // VideoAdsCallback, and GiveFreeCash is handed over as the second callback.
        CT_Event.PushAnalytic(GAME_ANALYTIC.V02_VIDEO,
            new Dictionary<string, object> {
                {"source", VIDEO_ADS_SOURCE.FREE_CASH.ToString()},
                {"state", VIDEO_ADS_STATE.REQUEST.ToString()}
            });
        
        CT_Event.ShowVideoAds(VideoAdsCallback, GiveFreeCash);
    }

    /// <summary>
    /// Not-ready and failed results grant the cash straight away, so the player is rewarded even
    /// without a video; success only logs VIEW, and any other result does nothing here.
    /// </summary>
    void VideoAdsCallback(ADS_RESULT result){
        switch(result){
            case ADS_RESULT.VIDEO_NOT_READY:
                GiveFreeCash();
                break;
            case ADS_RESULT.VIDEO_FAILED:
                GiveFreeCash();
                break;
            case ADS_RESULT.VIDEO_SUCCESS:
                CT_Event.PushAnalytic(GAME_ANALYTIC.V02_VIDEO,
                    new Dictionary<string, object> {
                        {"source", VIDEO_ADS_SOURCE.FREE_CASH.ToString()},
                        {"state", VIDEO_ADS_STATE.VIEW.ToString()}
                    });
                break;
        }
    }

    void OnVideoCompleted()
    {
        CT_Event.PushAnalytic(GAME_ANALYTIC.V02_VIDEO,
            new Dictionary<string, object> {
                {"source", VIDEO_ADS_SOURCE.FREE_CASH.ToString()},
                {"state", VIDEO_ADS_STATE.COMPLETE.ToString()}
            });
        GiveFreeCash();
    }

    /// <summary>
    /// Asks the rewarded-video component to cache the next video before raising
    /// CT_Event.ClaimFreeCash.
    /// </summary>
    void GiveFreeCash()
    {
        Fentaza.Ads.TTAds.RewardedVideo.Cache(null);
        CT_Event.ClaimFreeCash();
    }

    /// <summary>
    /// Opens the rewards view, clears IsNewDay, stores today's date as a culture-formatted string
    /// with a midnight time part, opens the reward screen, then logs the button name and the source
    /// passed in. These steps run even when OnGoToView dropped the switch because a transition was
    /// still running.
    /// </summary>
    public void GoTo_Rewards(KADOSAKU_BUTTONS buttons)
    {
        parent.OnGoToView(MAIN_UI_STATE.KADO_SAKU);
        CT_GameManager.Instance.IsNewDay = false;
        CT_GameManager.Instance.PlayerProgress.lastSessionDate = System.DateTime.Now.Date.ToString();
        FentazaPlatformManager.Instance.KSShowReward();

        CT_Event.PushAnalytic (GAME_ANALYTIC.A01_GAMEPLAY,
            new Dictionary<string, object> {
                {"buttonName", ANALYTIC_BUTTONS.Button_Rewards.ToString()}
            });

        CT_Event.PushAnalytic (GAME_ANALYTIC.A02_REWARD,
            new Dictionary<string, object> {
                {"source", buttons.ToString()}
            });
    }



    void GoTo_Vehicles()
    {
        parent.OnGoToView(MAIN_UI_STATE.VEHICLES);
        CT_Event.PushAnalytic (GAME_ANALYTIC.A01_GAMEPLAY,
            new Dictionary<string, object> {
                {"buttonName", ANALYTIC_BUTTONS.Button_Vehicles.ToString()}
            });

        // Cleared once the vehicles view is opened, so the new-cars flag counts as seen.
        CT_GameManager.Instance.PlayerProgress.isHaveNewCars = false;
    }

    void GoTo_Shop()
    {
        parent.OnGoToView(MAIN_UI_STATE.IAP_SHOP);
        CT_Event.PushAnalytic (GAME_ANALYTIC.A01_GAMEPLAY,
            new Dictionary<string, object> {
                {"buttonName", ANALYTIC_BUTTONS.Button_Shop.ToString()}
            });
    }

    void GoTo_Achievements()
    {
        parent.OnGoToView(MAIN_UI_STATE.ACHIEVEMENT);
        CT_Event.PushAnalytic (GAME_ANALYTIC.A01_GAMEPLAY,
            new Dictionary<string, object> {
                {"buttonName", ANALYTIC_BUTTONS.Button_Achievements.ToString()}
            });
    }

    /// <summary>
    /// Unlike the CT_Event redirect path, this goes through OnGoToView, so LastView becomes the
    /// view the player came from rather than MAIN_MENU.
    /// </summary>
    void GoTo_Maps()
    {
        parent.OnGoToView(MAIN_UI_STATE.MAP_SELECTION);
        CT_Event.PushAnalytic (GAME_ANALYTIC.A01_GAMEPLAY,
            new Dictionary<string, object> {
                {"buttonName", ANALYTIC_BUTTONS.Button_Play_Map.ToString()}
            });
    }
}
