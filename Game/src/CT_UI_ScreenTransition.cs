using DG.Tweening;
using System.Collections.Generic;
using UnityEngine;

public class CT_UI_ScreenTransition : UI_Animator
{
    public UI_CanvasFader obritiaLogo;
    public List<UI_FadeAndScroll> TransitionLines;

    Sequence transitionSeq;

    void OnEnable()
    {
        CT_Event.OnShowScreenTransitionE += ShowThis;
        CT_Event.OnHideScreenTransitionE += HideThis;
    }

    void OnDisable()
    {
        CT_Event.OnShowScreenTransitionE -= ShowThis;
        CT_Event.OnHideScreenTransitionE -= HideThis;
    }

    void ReInitSequence()
    {
        if (transitionSeq != null && transitionSeq.IsActive())
        {
            transitionSeq.Kill();
        }
        transitionSeq = DOTween.Sequence();
        // Unscaled time keeps the transition running when the game time scale is 0.
        transitionSeq.SetUpdate(true);
    }

    public override void ShowThis()
    {
        ReInitSequence();
        transitionSeq.InsertCallback(0.0f, ShowLines);
        transitionSeq.InsertCallback(0.1f, () =>
        {
            obritiaLogo.ShowThis();
        });
    }

    public override void HideThis()
    {
        ReInitSequence();
        transitionSeq.InsertCallback(0.0f, () =>
        {
            obritiaLogo.HideThis();
        });
        transitionSeq.InsertCallback(0.1f, HideLines);
    }

    /// <summary>
    /// The instant variants set the logo and every line with no delay. They do not kill a running
    /// sequence, so its pending callbacks can still fire afterwards.
    /// </summary>
    public override void InstantShow()
    {
        obritiaLogo.InstantShow();
        for (int a = 0; a < TransitionLines.Count; a++)
        {
            TransitionLines[a].InstantShow();
        }
    }

    public override void InstantHide()
    {
        obritiaLogo.InstantHide();
        for (int a = 0; a < TransitionLines.Count; a++)
        {
            TransitionLines[a].InstantHide();
        }
    }


    void ShowLines()
    {
        for (int a = 0; a < TransitionLines.Count; a++)
        {
            TransitionLines[a].ShowThis();
        }
    }

    void HideLines()
    {
        for (int a = 0; a < TransitionLines.Count; a++)
        {
            TransitionLines[a].HideThis();
        }
    }
}
