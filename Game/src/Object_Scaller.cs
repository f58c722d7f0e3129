using UnityEngine;
using DG.Tweening;

/// <summary>
/// Scale show/hide. Tweens use SetUpdate(true), so they ignore Time.timeScale and still run at time
/// scale 0.
/// </summary>
public class Object_Scaller : MonoBehaviour {

	Tween scroll_tween;
	public bool isWindowShowed = false;


    public Transform objectToScale;
	public float hideScale = 0f;
	public float showScale = 1f;
	public float animTime = 0.2f;
	public Ease animEase = Ease.OutBack;

	public void ShowThis()
	{

		// Check! the window is showed, do nothing
		if (isWindowShowed) 
		{
			return;
		}
		
		// Check! if animation currently playing
		if(scroll_tween != null && scroll_tween.IsActive())
		{
			// Killing the running tween stops an earlier hide's OnComplete from deactivating the
			// object later.
			scroll_tween.Kill();
		}
		objectToScale.gameObject.SetActive(true);
		
		scroll_tween = objectToScale.DOScale(showScale, animTime)
			.SetEase(animEase).SetUpdate(true);
		
		// Set at once on show, and cleared at once on hide.
		isWindowShowed = true;
	}
	
	public  void HideThis()
	{
		
		// Check! the window is hidden, do nothing
		if (!isWindowShowed) 
		{
			return;
		}
		
		// Check! if animation currently playing
		if(scroll_tween != null && scroll_tween.IsActive())
		{
			scroll_tween.Kill();
		}
		scroll_tween = objectToScale.DOScale(hideScale, animTime)
			.SetEase(animEase).SetUpdate(true).OnComplete(onHideComplete);
		// Cleared at once, so a ShowThis during the hide kills it and shows again.
		isWindowShowed = false;
	}

	void onHideComplete()
	{
		objectToScale.gameObject.SetActive(false);
		isWindowShowed = false;
	}

	public void InstantShow()
	{
		objectToScale.gameObject.SetActive(true);
        objectToScale.localScale = new Vector3(showScale, showScale, showScale);
		isWindowShowed = true;
	}

	public  void InstantHide()
	{
        objectToScale.localScale = new Vector3(hideScale, hideScale, hideScale);
		objectToScale.gameObject.SetActive(false);
		isWindowShowed = false;
	}
}
