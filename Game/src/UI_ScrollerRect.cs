/*
 * Slides a RectTransform between showPost and hidePost by tweening its anchored position, with one
 * DOTween tween in scroll_tween that each call kills and replaces. ShowThis sets isWindowShowed at
 * once. Both HideThis overloads leave it true until the slide completes and the object is
 * deactivated. The callback overload stores its action in thisCallback and runs it after that
 * deactivation.
 */
using UnityEngine;
using DG.Tweening;

public class UI_ScrollerRect : MonoBehaviour
{
    private Tween scroll_tween;
    public bool isWindowShowed;
    public RectTransform rect_to_scroll;
    public Vector2 showPost;
    public Vector2 hidePost;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;
    private System.Action thisCallback;
    public void GetThisTransform()
    {
        // Falls back to this object's own RectTransform when none is assigned, then records its
        // current position, unrounded, as both targets.
        if (rect_to_scroll == null) rect_to_scroll = this.GetComponent<RectTransform>();
        showPost = rect_to_scroll.anchoredPosition;
        hidePost = rect_to_scroll.anchoredPosition;
    }

    public void ShowThis()
    {
        if (isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        rect_to_scroll.gameObject.SetActive(true);
        scroll_tween = rect_to_scroll.DOAnchorPos(showPost, animTime).SetUpdate(true).SetEase(animEase);
        isWindowShowed = true;
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        scroll_tween = rect_to_scroll.DOAnchorPos(hidePost, animTime).SetEase(animEase).SetUpdate(true).OnComplete(this.onHideComplete);
    }

    public void HideThis(System.Action callback)
    {
        if (!isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        // A later call overwrites the stored action, and its Kill above drops the earlier
        // completion, so only the newest action runs; the parameterless HideThis leaves the field
        // in place but never runs it.
        thisCallback = callback;
        scroll_tween = rect_to_scroll.DOAnchorPos(hidePost, animTime).SetEase(animEase).SetUpdate(true).OnComplete(this.onHideCompleteWithCallback);
    }

    private void onHideCompleteWithCallback()
    {
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
        // The callback runs after the object is deactivated and the flag cleared, so it sees the
        // hidden state.
        if (thisCallback != null) thisCallback();
    }

    private void onHideComplete()
    {
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        rect_to_scroll.gameObject.SetActive(true);
        rect_to_scroll.anchoredPosition = showPost;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        rect_to_scroll.anchoredPosition = hidePost;
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
