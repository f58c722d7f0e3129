/*
 * Shows and hides a notification line whose line scales vertically and whose text slides
 * horizontally, either animated with DOTween or set instantly. The animated calls are gated by
 * isWindowShowed, and each kills the running sequence first so one animation drives both elements.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class UI_NotifLine : MonoBehaviour
{
	private Sequence animSequence;
	
	public bool isWindowShowed = false;	//当前状态

	public RectTransform mLine;
	public Text mText;
	
	public Vector3 textShowPost;
	public Vector3 textHidePost;
	public float animTime = 0.3f;
	public Ease animEase = Ease.OutBack;

    private System.Action hideCompleteCallback;
	
	public void ShowThis(string msg="", float delayTime=0){

		// The flag turns true as soon as the show starts, so a repeat call during the animation
		// does nothing.
		if (isWindowShowed)
		{
			return;
		}
		//kill
		if (animSequence != null && animSequence.IsActive())
		{
			animSequence.Kill();
		}

        mText.text = msg;
        //active
        mLine.gameObject.SetActive(true);
        mText.gameObject.SetActive(true);
		//anim
		animSequence = DOTween.Sequence();
		// The line grows from its current Y scale, so a line left at 0 by a hide grows in from
		// nothing.
		animSequence.Insert(delayTime, mLine.DOScaleY(1, animTime) );
		animSequence.Insert(delayTime, mText.rectTransform.DOAnchorPosX(textShowPost.x, animTime) );
		isWindowShowed = true;

	}

	public void HideThis(System.Action callback = null)
	{
        hideCompleteCallback = callback;

		if (!isWindowShowed)
		{
			return;
		}
		//kill
		if (animSequence != null && animSequence.IsActive())
		{
			animSequence.Kill();
		}

		//anim
		animSequence = DOTween.Sequence();
		animSequence.Insert(0, mLine.DOScaleY(0, animTime));
        // The text slides to the negated hidden X, and OnHideComplete then snaps it to
        // textHidePost.
        animSequence.Insert(0, mText.rectTransform.DOAnchorPosX(-textHidePost.x, animTime));
		animSequence.OnComplete(OnHideComplete);
	}

	void OnHideComplete()
	{
		mLine.gameObject.SetActive(false);
		mText.gameObject.SetActive (false);
		// The flag is cleared only here, so ShowThis called during the hide animation returns
		// early.
		isWindowShowed = false;

		mText.rectTransform.anchoredPosition = textHidePost;

        if (hideCompleteCallback != null)
        {
            hideCompleteCallback();
        }
	}

	//============================INSTANT===============================
	public void InstantShow()
	{
		mLine.gameObject.SetActive (true);
		mText.gameObject.SetActive (true);

		mLine.localScale = Vector3.one;
		mText.rectTransform.anchoredPosition = textShowPost;
		isWindowShowed = true;	//改变状态
	}
	public void InstantHide()
	{
		// A Y scale of 0 leaves the line ready for ShowThis to grow it back to 1.
		mLine.localScale = new Vector3 (1, 0, 1);
		mText.rectTransform.anchoredPosition = textHidePost;

		mLine.gameObject.SetActive (false);
		mText.gameObject.SetActive (false);
		isWindowShowed = false;	//改变状态
	}
}
