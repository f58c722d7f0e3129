/*
 * Drives a status bar showing cash, gold, reputation and an external account's credit balance,
 * refreshing whenever the status bar event fires while enabled. The cash and gold buttons both
 * open the in-app purchase screen, while the third button starts a platform login and records an
 * analytics event.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CT_UIM_DriverLicense : MonoBehaviour
{
    public Text txtCash;
    public Text txtGold;
    public Text txtKadoPoint;


    public Text txtRep;

    public Button btnStatusCash;
    public Button btnStatusGold;
    public Button btnStatusKado;


    void OnEnable()
    {
        CT_Event.OnUpdateStatusBarE += UpdateView;
    }

    void OnDisable()
    {
        CT_Event.OnUpdateStatusBarE -= UpdateView;
    }


    public void UpdateView()
    {
        // F0 shows each value with no decimals.
        txtCash.text = CT_GameManager.Instance.PlayerProgress.Player_Cash.ToString("F0");
        txtGold.text = CT_GameManager.Instance.PlayerProgress.Player_Gold.ToString("F0");
        txtRep.text = CT_GameManager.Instance.PlayerProgress.Player_Reputation.ToString("F0");

        // When logged in, a placeholder shows until the asynchronous profile callback writes the
        // credit count; otherwise the field prompts a login.
        if (CT_GameManager.Instance.isLoginKS)
        {
            txtKadoPoint.text = "Updating..";
            KadoSaku.Api.KS.User.UpdatePlayerProfile(OnUpdatePlayerProfile);
        }
        else
            txtKadoPoint.text = "Login";
    }

    private void OnUpdatePlayerProfile(KadoSaku.Api.IPlayerProfileResult result)
    {
        txtKadoPoint.text = result.Credits.ToString();
    }

    void Start()
    {
        btnStatusCash.onClick.AddListener(OnCash);
        btnStatusGold.onClick.AddListener(OnGold);
        btnStatusKado.onClick.AddListener(OnKado);
    }

    void OnCash()
    {
        CT_Event.ChangeView_UI(MAIN_UI_STATE.IAP_SHOP);
    }

    void OnGold()
    {
        CT_Event.ChangeView_UI(MAIN_UI_STATE.IAP_SHOP);
    }

    void OnKado()
    {
        // Login is requested only when the platform manager instance exists, but the analytics
        // event is pushed either way.
        if (FentazaPlatformManager.Instance) FentazaPlatformManager.Instance.KSLogin();

        //Analytics
        GAME_ANALYTIC _analyticType = GAME_ANALYTIC.KADO_LOGIN_REQUESTED;
        Dictionary<string, object> _eventData = new Dictionary<string, object>();
        _eventData.Add("source", KADOSAKU_BUTTONS.Status_Bar + "");
        CT_Event.PushAnalytic(_analyticType, _eventData);
    }
}
