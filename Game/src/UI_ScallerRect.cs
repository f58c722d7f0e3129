/*
 * Pops a RectTransform in and out by tweening its uniform scale between showScale and hideScale,
 * with one DOTween tween in scroll_tween that is replaced on each call. The object is activated
 * before the grow. It is deactivated, and the flag cleared, only when the shrink completes.
 */
using UnityEngine;
using DG.Tweening;

public class UI_ScallerRect : MonoBehaviour
{
    private Tween scroll_tween;
    public bool isWindowShowed;
    public RectTransform rect_to_scroll;
    public float hideScale;
    public float showScale = 1f;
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
        // The float overload of DOScale drives x, y and z to one value, matching the Vector3 in
        // InstantShow. With hideScale left at 0, InstantHide collapses the rect to zero, and a
        // later ShowThis grows it from there to showScale.
        scroll_tween = rect_to_scroll.DOScale(showScale, animTime).SetEase(animEase).SetUpdate(true);
        isWindowShowed = true;
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (scroll_tween != null && scroll_tween.IsActive())
        {
            scroll_tween.Kill();
        }
        // While this runs, isWindowShowed stays true, so a ShowThis call returns without reversing
        // the shrink.
        scroll_tween = rect_to_scroll.DOScale(hideScale, animTime).SetEase(animEase).SetUpdate(true).OnComplete(this.onHideComplete);
    }
    private void onHideComplete()
    {
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        rect_to_scroll.gameObject.SetActive(true);
        rect_to_scroll.transform.localScale = new Vector3(showScale, showScale, showScale);
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        rect_to_scroll.transform.localScale = new Vector3(hideScale, hideScale, hideScale);
        rect_to_scroll.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
