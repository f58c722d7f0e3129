/*
 * Shows a tutorial message and gives the text a short scale pulse each time it changes.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_TutorialMsg : MonoBehaviour {

    public Text txtMsg;
    public string current_msg;
    public float animTime;

    Sequence dialogTween;


    public void DoDialog(string new_msg) {

        current_msg = "";

        // Stops an unfinished pulse without completing it, so pulses don't stack; the new pulse
        // starts from the current scale.
        if (dialogTween != null && dialogTween.IsActive()) {
            dialogTween.Kill(false);
        }

        dialogTween = DOTween.Sequence();

        txtMsg.text = new_msg;

        float scaleSize = 1.1f;

        // Pulse: up to 1.1 in 0.2 s, then back to 1 in 0.2 s, 0.4 s in all.
        dialogTween.Append(txtMsg.rectTransform.DOScale(new Vector3(scaleSize, scaleSize, scaleSize), 0.2f));
        dialogTween.Append(txtMsg.rectTransform.DOScale(Vector3.one, 0.2f));

    }

    public void SetMsg(string msg) {

        current_msg = msg;
        txtMsg.text = current_msg;
    }
}
