/*
 * A single shared modal dialog, reached through Instance, which Awake sets. Show_YesNo_Dialog and
 * Show_Ok_Dialog fill in and show the dialog after an optional delay, using one DOTween sequence.
 * Starting a new request kills a pending one, so only the latest is shown. The Yes/Ok button runs
 * the stored callback and then hides the dialog; No only hides it.
 */
using UnityEngine;
using DG.Tweening;
using System;
using UnityEngine.UI;

public class CT_UIM_PopWindow : MonoBehaviour {
    
    public static CT_UIM_PopWindow Instance;

    public bool isDialogShowed;

    public CT_UI_Animator_PopWindow dialog_animator;

    public Text txt_dialog;
    
    public Button btnYes;
    public Button btnNo;


    public Text txt_btn_yes;
    public Text txt_btn_no;

    Action callback_yes;
    Sequence animatorSeq;

    void Awake() {
        Instance = this;
    }

    // Use this for initializatio
    void Start() {

        isDialogShowed = false;

        btnYes.onClick.AddListener(OnBtnYes);
        btnNo.onClick.AddListener(OnBtnNo);

        callback_yes = null;
        
    }

    void InitAnimator() {



        // Killing without completing drops a dialog whose delay has not yet elapsed.
        if (animatorSeq != null && animatorSeq.IsActive()) {
            animatorSeq.Kill(false);
        }

        animatorSeq = DOTween.Sequence();
    }

    public void Show_YesNo_Dialog(string msg , Action action_yes  , float waitTime = 0.0f , string msg_yes = "Yes" , string msg_no = "No" ) {


        InitAnimator();

        animatorSeq.InsertCallback(waitTime, () => {
            btnNo.gameObject.SetActive(true);
            txt_dialog.text = msg;
            txt_btn_yes.text = msg_yes;
            txt_btn_no.text = msg_no;

            callback_yes = action_yes;

            dialog_animator.ShowThis();

            isDialogShowed = true;
        });

    }
    public void Show_Ok_Dialog(string msg , float waitTime = 0.0f , Action action_ok = null , string msg_ok = "Ok" ) {


        InitAnimator();

        animatorSeq.InsertCallback(waitTime, () => {
            txt_dialog.text = msg;
            txt_btn_yes.text = msg_ok;

            // The Ok dialog reuses the Yes button; the No button is hidden here and shown again by
            // Show_YesNo_Dialog.
            btnNo.gameObject.SetActive(false);

            callback_yes = action_ok;

            dialog_animator.ShowThis();

            isDialogShowed = true;
        });

    }


    /// <summary>
    /// The blocker is the dialog's background fader: shown after delayTime and hidden at once.
    /// </summary>
    public void ShowBlocker(float delayTime = 1.0f ) {
        dialog_animator.fader_bg.ShowThis(delayTime);
    }

    public void HideBlocker() {
        dialog_animator.fader_bg.InstantHide();
    }
    public void HideDialog() {

        dialog_animator.HideThis();

        isDialogShowed = false;
    }



    void OnBtnYes() {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        if (callback_yes != null) {
            callback_yes();
        }

        HideDialog();
    }


    void OnBtnNo() {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        HideDialog();
    }
}
