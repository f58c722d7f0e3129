/*
 * Slides an Image between two anchored positions while fading its alpha, in one DOTween sequence
 * stored in fadeScroll that each new animation kills and replaces. GetThisTransform captures the
 * starting positions. ShowThis activates the object and sets isWindowShowed at once, while
 * HideThis keeps the flag true until the sequence ends and onHideComplete deactivates the object.
 * Optional callbacks run when a show or hide completes.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UI_FadeAndScroll : MonoBehaviour
{
    private Sequence fadeScroll;
    public bool isWindowShowed;
    public Image imgToFade;
    public Vector2 showPost;
    public Vector2 hidePost;
    public float hideAlpha;
    public float showAlpha = 1f;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;

    public void GetThisTransform()
    {
        // Both targets get the current anchored position rounded to whole units, for example
        // (12.6, -3.4) becomes (13, -3); while the two stay equal, ShowThis and HideThis only fade
        // and do not move.
        imgToFade = this.GetComponent<Image>();
        showPost = imgToFade.rectTransform.anchoredPosition;
        hidePost = imgToFade.rectTransform.anchoredPosition;

        showPost = new Vector2(Mathf.RoundToInt(showPost.x), Mathf.RoundToInt(showPost.y));
        hidePost = new Vector2(Mathf.RoundToInt(hidePost.x), Mathf.RoundToInt(hidePost.y));
    }

    public void ShowThis(System.Action callback = null)
    {
        if (isWindowShowed) return;
        if (fadeScroll != null && fadeScroll.IsActive())
        {
            fadeScroll.Kill();
        }
        imgToFade.gameObject.SetActive(true);
        fadeScroll = DOTween.Sequence();
        // The move and the fade both start at time 0 and run in parallel for animTime.
        fadeScroll.Insert(0, imgToFade.rectTransform.DOAnchorPos(showPost, animTime).SetEase(animEase).SetUpdate(true));
        fadeScroll.Insert(0, imgToFade.DOFade(showAlpha, animTime).SetEase(animEase).SetUpdate(true));
        if(callback != null)
            fadeScroll.OnComplete(() => { callback(); });
        isWindowShowed = true;
    }

    public void HideThis(System.Action callback = null)
    {
        if (!isWindowShowed) return;
        if (fadeScroll != null && fadeScroll.IsActive())
        {
            fadeScroll.Kill();
        }
        fadeScroll = DOTween.Sequence();
        fadeScroll.Insert(0, imgToFade.rectTransform.DOAnchorPos(hidePost, animTime).SetEase(animEase).SetUpdate(true));
        fadeScroll.Insert(0, imgToFade.DOFade(hideAlpha, animTime).SetEase(animEase).SetUpdate(true));
        // The Image stays active until the slide and fade finish. isWindowShowed stays true until
        // then, and the callback runs after it.
        fadeScroll.OnComplete(() => { onHideComplete(); if (callback != null) callback(); });
    }
    private void onHideComplete()
    {
        imgToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        imgToFade.gameObject.SetActive(true);
        imgToFade.rectTransform.anchoredPosition = showPost;
        // Color is a struct, so the alpha is changed on a copy and written back; InstantHide does
        // the same.
        Color fadeColor = imgToFade.color;
        fadeColor.a = showAlpha;
        imgToFade.color = fadeColor;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        imgToFade.rectTransform.anchoredPosition = hidePost;
        Color fadeColor = imgToFade.color;
        fadeColor.a = hideAlpha;
        imgToFade.color = fadeColor;
        imgToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
