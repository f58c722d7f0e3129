/*
 * Wraps a button that tutorials show and hide through the UI_CanvasFader on the same GameObject,
 * with click callbacks added through SetButton.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_TutorialButton : MonoBehaviour {

    public Button btnTutorial;
    UI_CanvasFader BtnFader;

    // Use this for initialization
    void Start() {
        // Show, hide and toggle all use this reference, so they need Start to have run first.
        BtnFader = gameObject.GetComponent<UI_CanvasFader>();
    }

    /// <summary>
    /// Each call adds another listener.
    /// </summary>
    public void SetButton(System.Action callback) {
        btnTutorial.onClick.AddListener(() => {
            if (callback != null) {
                callback();
            }
        });
    }



    public void ShowButton() {
        BtnFader.ShowThis();
    }
    public void HideButton() {
        BtnFader.HideThis();
    }

    public void ToggleView() {
        if (BtnFader.isWindowShowed) {
            BtnFader.HideThis();
        } else {
            BtnFader.ShowThis();
        }
    }



}
