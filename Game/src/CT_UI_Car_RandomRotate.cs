/*
 * Wobbles CarHolder by chaining rotation tweens. Each tween targets a random angle per axis within
 * plus or minus RandomRotateRange, lasts a random time between MinTime and MaxTime, and starts the
 * next from its completion callback.
 */
using UnityEngine;
using DG.Tweening;

public class CT_UI_Car_RandomRotate : MonoBehaviour
{
    public Vector3 RandomRotateRange;
    public float MinTime;
    public float MaxTime;

    float RandomTime;

    Vector3 TargetRotation;
    public Ease mEase;

    public Transform CarHolder;

	void Start ()
    {
        DoRandomRotation();
	}

	void DoRandomRotation()
    {
        // Example: a range of (10,0,5) gives X from -10 to 10, Y of 0 and Z from -5 to 5.
        float RandomRotateX = Random.Range(-RandomRotateRange.x,RandomRotateRange.x);
		float RandomRotateY = Random.Range(-RandomRotateRange.y,RandomRotateRange.y);
		float RandomRotateZ = Random.Range(-RandomRotateRange.z,RandomRotateRange.z);

        TargetRotation = new Vector3(RandomRotateX, RandomRotateY, RandomRotateZ);

        RandomTime = Random.Range(MinTime, MaxTime);

        CarHolder.DOLocalRotate(TargetRotation, RandomTime).SetEase(mEase).OnComplete(DoRandomRotation);
	}
}
