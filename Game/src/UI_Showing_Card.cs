/*
 * Moves, scales and fades a card between configured show and hide states with DOTween on unscaled
 * time. ShowThis activates the object and tweens toward the show values. HideThis tweens toward
 * the hide values and deactivates the object when the tween finishes. isWindowShowed turns
 * repeated calls that would not change the state into no-ops, and the instant methods set the end
 * values directly. my_canvas has to be assigned, because nothing here looks it up.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class UI_Showing_Card : MonoBehaviour
{
    #region CONFIGAREA

    public Vector2 showPost;
    public Vector2 hidePost;
    public float hideScale;
    public float hideAlpha;
    public float showScale = 1;
    public float showAlpha = 1;

    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;

    #endregion

    private Sequence animation_sequence;
    public bool isWindowShowed;

    #region DEFINE VARIABLE

    public CanvasGroup my_canvas;
    public RectTransform my_rect;

    /// <summary>
    /// Sets both positions to the current anchored position, so until hidePost is changed, show and
    /// hide differ only in scale and alpha. It fills my_rect from the same object if it is
    /// unassigned.
    /// </summary>
    public void GetThisTransform()
    {
        if (my_rect == null)
        {
            my_rect = gameObject.GetComponent<RectTransform>();
        }

        showPost = my_rect.anchoredPosition;
        hidePost = my_rect.anchoredPosition;
    }

    #endregion

    private void InitSequence()
    {
        if (animation_sequence != null && animation_sequence.IsActive())
        {
            animation_sequence.Kill();
        }

        animation_sequence = DOTween.Sequence();
    }

    #region BEGIN CORE

    public void ShowThis()
    {
        // The flag is set the moment showing starts, so a second call while the tween is running
        // returns here.
        if (isWindowShowed) return;
        // Activated before the tweens start so they are visible as they play.
        my_rect.gameObject.SetActive(true);

        InitSequence();
        // Unscaled like the hide, so the card shows while the time scale is 0.
        animation_sequence.SetUpdate(true);

        animation_sequence.Insert(0, my_rect.DOAnchorPos(showPost, animTime).SetEase(animEase));
        // Scale starts 0.1 s after the move and fade, so with animTime 0.2 the show ends at 0.3 s,
        // not 0.2 s.
        animation_sequence.Insert(0.1f, my_rect.DOScale(showScale, animTime).SetEase(animEase));
        animation_sequence.Insert(0, my_canvas.DOFade(showAlpha, animTime).SetEase(animEase));
        isWindowShowed = true;
    }

    public void HideThis()
    {
        // The flag is cleared only in onHideComplete, so it stays true until the hide tween has
        // finished.
        if (!isWindowShowed) return;

        InitSequence();

        animation_sequence.Insert(0, my_rect.DOAnchorPos(hidePost, animTime).SetEase(animEase));
        animation_sequence.Insert(0, my_rect.DOScale(hideScale, animTime).SetEase(animEase));
        animation_sequence.Insert(0, my_canvas.DOFade(hideAlpha, animTime).SetEase(animEase));
        animation_sequence.SetUpdate(true);
        // Deactivation and the flag reset wait for the tween to finish, so the fade stays visible.
        animation_sequence.OnComplete(onHideComplete);
    }

    private void onHideComplete()
    {
        my_rect.gameObject.SetActive(false);
        isWindowShowed = false;
    }

    public void InstantShow()
    {
        my_rect.gameObject.SetActive(true);

        my_rect.anchoredPosition = showPost;
        // The scale is set the same on all three axes; the animated path reaches the same value
        // through DOScale.
        my_rect.localScale = new Vector3(showScale, showScale, showScale);
        my_canvas.alpha = showAlpha;

        isWindowShowed = true;
    }

    /// <summary>
    /// The hide values are applied before deactivating, so the next ShowThis tweens from the hidden
    /// state.
    /// </summary>
    public void InstantHide()
    {
        my_rect.anchoredPosition = hidePost;
        my_rect.localScale = new Vector3(hideScale, hideScale, hideScale);
        my_canvas.alpha = hideAlpha;

        my_rect.gameObject.SetActive(false);
        isWindowShowed = false;
    }

    #endregion
}
