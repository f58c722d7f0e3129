/*
 * Opens and closes a RectTransform by tweening its sizeDelta between showSize and hideSize, with
 * one tween in scroll_tween that each call kills and replaces. isWindowShowed is set at once on
 * show but cleared only in onHideComplete, after the shrink ends and the object is deactivated.
 */
using UnityEngine;
using DG.Tweening;

public class UI_RectSizer : MonoBehaviour
{
    private Tween scroll_tween;
    public bool isWindowShowed;
    public RectTransform rect_to_scroll;
    public Vector2 showSize;
    public Vector2 hideSize;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;

    public void ShowThis()
    {
        if (isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        rect_to_scroll.gameObject.SetActive(true);
        scroll_tween = rect_to_scroll.DOSizeDelta(showSize, animTime).SetEase(animEase).SetUpdate(true);
        isWindowShowed = true;
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        // The object stays active and the flag stays true until the resize completes, so ShowThis
        // is ignored during the hide.
        scroll_tween = rect_to_scroll.DOSizeDelta(hideSize, animTime).SetEase(animEase).SetUpdate(true).OnComplete(this.onHideComplete);
    }
    private void onHideComplete()
    {
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        rect_to_scroll.gameObject.SetActive(true);
        rect_to_scroll.sizeDelta = showSize;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        rect_to_scroll.sizeDelta = hideSize;
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
