/*
 * A test animator that shows or hides its view by toggling the GameObject. The animated and
 * instant variants do exactly the same thing.
 */
using UnityEngine;

public class Test_UI_Animator : UI_Animator {
    public GameObject view;

    public override void ShowThis() {
        view.SetActive(true);
    }

    public override void HideThis() {
        view.SetActive(false);
    }

    public override void InstantShow() {
        view.SetActive(true);
    }

    public override void InstantHide() {
        view.SetActive(false);
    }
}
