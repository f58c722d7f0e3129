/*
 * Shows a short popup whenever an achievement-unlocked event fires while this object is enabled.
 * Each event resets the popup, sets the message, shows it at once and hides it three seconds
 * later.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public class CT_UI_Pop_Achievement : MonoBehaviour
{
    public UI_FadeAndScalle scaller_achievement;
    public Text txtDialog;

    Sequence popSeq;

    void OnEnable()
    {
        CT_Event.OnAcheivementUnlockedE += CT_Event_OnAcheivementUnlockedE;
    }

    void OnDisable()
    {
        CT_Event.OnAcheivementUnlockedE -= CT_Event_OnAcheivementUnlockedE;
    }

    private void CT_Event_OnAcheivementUnlockedE(string msg)
    {
        // A second event within three seconds kills the old hide and restarts the three second
        // display with the new text.
        if (popSeq != null && popSeq.IsActive())
        {
            popSeq.Kill();
        }

        scaller_achievement.InstantHide();

        txtDialog.text = msg;
        popSeq = DOTween.Sequence();
        popSeq.InsertCallback(0.0f, () =>
        {
            scaller_achievement.ShowThis();
        });
        popSeq.InsertCallback(3.0f, () =>
        {
            scaller_achievement.HideThis();
        });
    }
}
