/*
 * Wires the support tab's contact, rate, more-games and restore-purchase buttons once, on the
 * first SetUpWindow call. Rate and more-games open URLs from GameParam; contact opens a mailto
 * link with the device details filled into the body.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UIM_Settings_Support : MonoBehaviour {


    public bool isInitialized = false;  
    public UI_Btn_Toggle btnToggle_ContactUs;
    public UI_Btn_Toggle btnToggle_RateUs;
    public UI_Btn_Toggle btnToggle_MoreGames;
    public UI_Btn_Toggle btnToggle_restorePurchase;

    public void SetUpWindow() {

        if (!isInitialized) {
            InitButton();
        }

    }

    void InitButton() {
        btnToggle_ContactUs.InitButton(OnButton_ContactUs,"Contact Us");
        btnToggle_RateUs.InitButton(OnButton_RateUs,"Rate");
        btnToggle_MoreGames.InitButton(OnButton_MoreGames,"Other");

        btnToggle_restorePurchase.InitButton(OnButton_RestorePurchase, "Restore");

        isInitialized = true;

    }


    void OnButton_ContactUs() {
        Debug.Log("OnButton_ContactUs ");

        string email = "support@gamestudio.example";
        string subject = MyEscapeURL("Crazy Traffic Taxi Customer Feedback");
        // Five leading newlines leave room to type above the device details.
        string body = MyEscapeURL("\n\n\n\n\n" +
            " Model: " + SystemInfo.deviceModel + "\n" +
            " OS: " + SystemInfo.operatingSystem + "\n" +
            " Name: " + SystemInfo.deviceName + "\n" +
            " Type: " + SystemInfo.deviceType + "\n" +
            " Game Version: " + GameParam.GAME_VERSION);



        Application.OpenURL("mailto:" + email + "?subject=" + subject + "&body=" + body);
    }

    void OnButton_RateUs() {
        Debug.Log("OnButton_RateUs ");
        Application.OpenURL(GameParam.Android_Store_Path);
    }

    void OnButton_MoreGames() {
        Debug.Log("OnButton_MoreGames ");
        Application.OpenURL(GameParam.MoreGamesUrl);
    }

    string MyEscapeURL(string url) {
        return WWW.EscapeURL(url).Replace("+", "%20");
    }


    void OnButton_RestorePurchase() {
        Debug.Log("OnButton_RestorePurchase ");

        IAPManager.Instance.RestorePurchase();
    }


}
