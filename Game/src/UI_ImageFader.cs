/*
 * Fades an Image's alpha in and out with a single DOTween tween kept in fader_tween, killing the
 * old tween before each new one. ShowThis can start after a delay and sets isWindowShowed at once.
 * HideThis leaves the flag true until the fade ends, then deactivates the image.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_ImageFader : MonoBehaviour
{
    private Tween fader_tween;
    public bool isWindowShowed;
    public Image imageToFade;
    public float hideAlpha;
    public float showAlpha = 1f;
    public float animTime = 0.2f;
    public Ease animEase = Ease.OutBack;

    public void ShowThis(float delaytime = 0f)
    {
        if (isWindowShowed) return;
        if (fader_tween != null && fader_tween.IsActive())
        {
            fader_tween.Kill();
        }
        imageToFade.gameObject.SetActive(true);
        // The flag is set before the delay runs, so a second ShowThis during the delay returns,
        // while HideThis kills the pending show and fades out.
        isWindowShowed = true;
        fader_tween = imageToFade.DOFade(showAlpha, animTime).SetEase(animEase).SetDelay(delaytime).SetUpdate(true);
    }

    public void HideThis()
    {
        if (!isWindowShowed) return;
        if (fader_tween != null && fader_tween.IsActive())
        {
            fader_tween.Kill();
        }
        fader_tween = imageToFade.DOFade(hideAlpha, animTime).SetEase(animEase).SetUpdate(true).OnComplete(this.onHideComplete);
    }
    private void onHideComplete()
    {
        imageToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
    public void InstantShow()
    {
        imageToFade.gameObject.SetActive(true);
        // Color is a struct, so the alpha is edited on a copy and assigned back.
        Color col = imageToFade.color;
        col.a = showAlpha;
        imageToFade.color = col;
        isWindowShowed = true;
    }
    public void InstantHide()
    {
        Color col = imageToFade.color;
        col.a = hideAlpha;
        imageToFade.color = col;
        imageToFade.gameObject.SetActive(false);
        isWindowShowed = false;
    }
}
