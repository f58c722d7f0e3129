/*
 * Opens the debug view once the hidden button is tapped eight times in a row, each tap within half
 * a second of the previous one, and only when CT_GameManager reports the development timeline.
 */
using UnityEngine;
using DG.Tweening;

public class CT_CheatEnabler : MonoBehaviour
{

    public UnityEngine.UI.Button btn_enabler;
    public int count;
    Sequence waitAndReset;
    void Start()
    {
        btn_enabler.onClick.AddListener(CheckCount);
    }

    void CheckCount()
    {
        if (!CT_GameManager.Instance.IsDevelopmentTimeLine) return;

        count++;
        if (count >= 8)
        {
            count = 0;
            CT_Event.ShowDebugView();
        }

        // Kill(false) stops the pending timer without completing it, so ResetCount is not called
        // for the old timer.
        if (waitAndReset != null && waitAndReset.IsPlaying())
        {
            waitAndReset.Kill(false);
        }

        waitAndReset = DOTween.Sequence();
        // Each tap restarts a 0.5 s timer; if it expires before the next tap, the count drops back
        // to zero.
        waitAndReset.InsertCallback(0.5f, ResetCount);

    }

    void ResetCount()
    {
        count = 0;
    }
}
