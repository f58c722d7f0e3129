using UnityEngine;
using DG.Tweening;

/// <summary>
/// Fades a CanvasGroup between hideAlpha and showAlpha. SetUpdate(true) makes the tweens ignore
/// Time.timeScale, so they run while the game is paused.
/// </summary>
public class UI_CanvasFader : MonoBehaviour
{
    private Tween fader_tween;
    public bool isWindowShowed;
    public CanvasGroup canvasToFade;
    public float hideAlpha;
    public float showAlpha = 1f;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;

    public void ShowThis()
    {
        if (isWindowShowed) return;
        // Kill the running tween so two fades never drive alpha at once. A killed hide never
        // reaches onHideComplete.
        if (fader_tween != null && fader_tween.IsActive())
        {
            fader_tween.Kill();
        }
        canvasToFade.gameObject.SetActive(true);
        isWindowShowed = true;
        fader_tween = canvasToFade.DOFade(showAlpha, animTime).SetEase(animEase).SetUpdate(true);
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (fader_tween != null && fader_tween.IsActive())
        {
            fader_tween.Kill();
        }
        // The object stays active until the fade ends, so the fade stays visible. The flag is
        // cleared at once, so a ShowThis during the fade kills it and shows again.
        fader_tween = canvasToFade.DOFade(hideAlpha, animTime).SetEase(animEase).SetUpdate(true).OnComplete(onHideComplete);
        isWindowShowed = false;
    }
    private void onHideComplete()
    {
        canvasToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        canvasToFade.gameObject.SetActive(true);
        canvasToFade.alpha = showAlpha;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        canvasToFade.alpha = hideAlpha;
        canvasToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
