/*
 * Shows and hides a CanvasGroup by tweening its scale and alpha together in one DOTween sequence,
 * held in fadeScale_Seq, which each new animation kills and replaces. ShowThis sets isWindowShowed
 * at once. HideThis leaves the flag true until the hide finishes; onHideComplete then deactivates
 * the object and clears it. The Instant methods set the end values directly, with no animation.
 */
using UnityEngine;
using DG.Tweening;

public class UI_FadeAndScalle : MonoBehaviour
{
    private Sequence fadeScale_Seq;
    public bool isWindowShowed;
    public CanvasGroup canvasToFade;
    public float hideScale;
    public float hideAlpha;
    public float showScale = 1f;
    public float showAlpha = 1f;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;
    public void ShowThis(System.Action callback = null)
    {
        if (isWindowShowed) return;
        if (fadeScale_Seq != null && fadeScale_Seq.IsActive())
        {
            fadeScale_Seq.Kill();
        }
        canvasToFade.gameObject.SetActive(true);
        // Both tweens are inserted at time 0, so scale and fade run in parallel over animTime.
        // SetUpdate(true) runs them on unscaled time, so they still play when Time.timeScale is 0.
        fadeScale_Seq = DOTween.Sequence().SetUpdate(true);
        fadeScale_Seq.Insert(0, canvasToFade.transform.DOScale(showScale, animTime).SetEase(animEase).SetUpdate(true));
        fadeScale_Seq.Insert(0, canvasToFade.DOFade(showAlpha, animTime).SetEase(animEase).SetUpdate(true));
        // The callback is attached only to completion, so a Kill by a later HideThis drops it.
        if(callback != null)
            fadeScale_Seq.OnComplete(() => { callback(); });
        isWindowShowed = true;
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (fadeScale_Seq != null && fadeScale_Seq.IsActive())
        {
            fadeScale_Seq.Kill();
        }
        fadeScale_Seq = DOTween.Sequence().SetUpdate(true);
        fadeScale_Seq.Insert(0, canvasToFade.transform.DOScale(hideScale, animTime).SetEase(animEase).SetUpdate(true));
        fadeScale_Seq.Insert(0, canvasToFade.DOFade(hideAlpha, animTime).SetEase(animEase).SetUpdate(true));
        // The flag stays true while this runs, so a ShowThis during the hide returns at once,
        // while another HideThis restarts the hide from the current values.
        fadeScale_Seq.OnComplete(this.onHideComplete);
    }
    private void onHideComplete()
    {
        canvasToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        canvasToFade.gameObject.SetActive(true);
        canvasToFade.transform.localScale = new Vector3(showScale, showScale, showScale);
        canvasToFade.alpha = showAlpha;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        canvasToFade.transform.localScale = new Vector3(hideScale, hideScale, hideScale);
        canvasToFade.alpha = hideAlpha;
        canvasToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
