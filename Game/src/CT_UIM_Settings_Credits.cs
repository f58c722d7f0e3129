/*
 * Scrolls the credits, loaded from a TextAsset, on its own and lets the player drag them freely.
 * Enabling reloads the text, resets the position and schedules a start one second later. Each
 * scroll ends in another one-second wait, a jump back to zero and a new scroll. Dragging kills
 * both the scroll and any pending restart, and releasing resumes scrolling from where the player
 * left off.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using UnityEngine.EventSystems;

public class CT_UIM_Settings_Credits : MonoBehaviour, IBeginDragHandler, IEndDragHandler {

    public float EstimatedEndTime;
    public float newTxtTime;

    public ScrollRect mScroll;
    public RectTransform content_parent;

    public float endYPost;

    public Ease mEase;
    
    public Text mCreditsText;
    public TextAsset mAsset;

    Tween ScrollingTween;

    Sequence waitAndMoveCredits;

    void OnEnable() {

        isFirstEnable = true;

        newTxtTime = EstimatedEndTime;
        mCreditsText.text = mAsset.text;

        mScroll.normalizedPosition = Vector2.zero;
        content_parent.anchoredPosition = Vector2.zero;

        if (ScrollingTween != null && ScrollingTween.IsActive()) {
            ScrollingTween.Kill(false);
        }

        ReStartAgain();
    }

    void OnDisable() {
        // Both tweens are killed, so nothing moves the content while it is hidden.
        if (ScrollingTween != null && ScrollingTween.IsActive()) {
            ScrollingTween.Kill(false);
        }

        if (waitAndMoveCredits != null && waitAndMoveCredits.IsActive()) {
            waitAndMoveCredits.Kill(false);
        }
    }

    #region DRAG AND DROP
    public void OnBeginDrag(PointerEventData data) {
        if (ScrollingTween != null && ScrollingTween.IsActive()) {
            ScrollingTween.Kill(false);
        }

        // A restart still waiting would snap the credits back during the drag.
        if (waitAndMoveCredits != null && waitAndMoveCredits.IsActive()) {
            waitAndMoveCredits.Kill(false);
        }
    }

    public void OnEndDrag(PointerEventData data) {
        StartCreditsTween();
    }

    #endregion
    bool isFirstEnable;
    void StartCreditsTween() {

        // Duration scales with the vertical normalized position, so a partly scrolled view takes
        // less time. Example: EstimatedEndTime 60 and y 0.25 give a 15 s tween, started after a 1
        // s delay.
        newTxtTime = mScroll.normalizedPosition.y * EstimatedEndTime;
        ScrollingTween = content_parent.DOAnchorPosY(endYPost, newTxtTime)
            .OnComplete(ReStartAgain)
            .SetEase(mEase)
            .SetDelay(1f);
    }

    void ReStartAgain() {
        if (waitAndMoveCredits != null && waitAndMoveCredits.IsActive()) {
            waitAndMoveCredits.Kill(false);
        }

        waitAndMoveCredits = DOTween.Sequence();

        waitAndMoveCredits.InsertCallback(1f,waitAndRestart);
    }

    void waitAndRestart() {
        content_parent.anchoredPosition = Vector2.zero;
        StartCreditsTween();
    }
}
