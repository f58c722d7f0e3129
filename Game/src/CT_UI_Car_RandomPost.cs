/*
 * Bobs CarHolder up and down endlessly. Each tween targets a random local Y within plus or minus
 * RandomPostY over a random duration between MinTime and MaxTime, and its completion starts the
 * next one. The tween pauses on disable and resumes on enable once one exists.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Car_RandomPost : MonoBehaviour 
{
    public bool isInitialized = false;

    public float RandomPostY;

    public float MinTime;
    public float MaxTime;

    float RandomTime;

    float TargetPostY;
    public Ease mEase;

    public Transform CarHolder;

    public Tween ShakingCarTween;

    void OnEnable()
    {
        if(isInitialized)
        {
            // Pause followed by TogglePause leaves the tween playing, whatever its prior state.
            ShakingCarTween.Pause();
            ShakingCarTween.TogglePause();
        }
    }

    void OnDisable()
    {
        ShakingCarTween.Pause();
    }

	void Start () 
	{
        isInitialized = false;
	    DoRandomPost();
	}

    private void DoRandomPost()
    {
		TargetPostY = Random.Range(-RandomPostY, RandomPostY);

        RandomTime = Random.Range(MinTime, MaxTime);

        ShakingCarTween = CarHolder.DOLocalMoveY(TargetPostY, RandomTime, false).SetEase(mEase).OnComplete(DoRandomPost);
        isInitialized = true;
    }
}
