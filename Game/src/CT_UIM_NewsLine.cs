/*
 * Scrolls a row of news items to the left without end, each showing a random tip from a fixed
 * list. Start fills NewsList and builds one linear tween per item that moves it moveOffset to the
 * left over animTime. When a tween ends, the item is wrapped to the right end if it has passed x =
 * 0, and a fresh tween is chained. tweenList holds each item's current tween, so disabling the
 * object pauses them and re-enabling resumes them.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using DG.Tweening;
using System.Collections.Generic;

public class CT_UIM_NewsLine : MonoBehaviour {


    public bool isInitialized = false;  


    public RectTransform[] objList;
    public List<Tween> tweenList;

    public float animTime ;
    public float moveOffset ;

    Sequence waitCooldown;

    void OnEnable() {

        // On the first activation OnEnable runs before Start, when no tweens exist yet.
        if (isInitialized) {
            ResumeAll();
        }

    }

    void OnDisable() {
        PauseAll();
    }

    void PauseAll() {
        for (int i = 0; i < tweenList.Count; i++) {
            if (tweenList[i] != null && tweenList[i].IsActive()) {
                tweenList[i].Pause();
            }
        }
    }

    void ResumeAll() {
        for (int i = 0; i < tweenList.Count; i++) {
            if (tweenList[i] != null && tweenList[i].IsActive()) {
                // Pause followed by TogglePause leaves each live tween playing, whatever its prior
                // state.
                tweenList[i].Pause();
                tweenList[i].TogglePause();
            }
        }
    }



    void Start() {

        // Overwrites any list set in the inspector.
        NewsList = new string[] {
            "Get more passenger to get more reputation",
            "Unlock new car by unlocking new map",
            "Map can be unlocked when you have enough reputation",
            "Check and claim your achievements rewards",
            "If you're in Indonesia, Check The Kadosaku rewards",
            "Brace yourself, rush hour is coming",
            "Dont forget to share your crazy driving day",
            "You can get supports on setting menu",
            "Have a nice drive",
            "People are waiting for transport in downtown"
        };

        isInitialized = false;
        Initialize();
    }

    void Initialize() {

        tweenList = new List<Tween>();
        for (int i = 0; i < objList.Length; i++) {
            AddTweenList(i);
        }

        isInitialized = true;
    }

    void AddTweenList(int i) {
        objList[i].GetComponent<CT_UIM_NewsLine_Item>().SetNews(RandomNews);
        tweenList.Add(MoveTargetNext(objList[i], i).Play());
    }
    Tween MoveTargetNext(RectTransform target, int mIndex) {

        float movePos = target.anchoredPosition.x - moveOffset;

        Tween newTween = target.DOAnchorPosX(movePos, animTime).SetEase(Ease.Linear).OnComplete(()=> {
            OnReuse(target, mIndex);
        });
        //Assign tween
        try {
            // During Initialize the list is still shorter than mIndex + 1, so this assignment
            // throws, the error is ignored and AddTweenList appends the tween instead. On later
            // loops it replaces the finished tween at the same index.
            tweenList[mIndex] = newTween;
        }
        catch (Exception) {
        }
        return newTween;
       
    }

    void OnReuse(RectTransform target, int mIndex ) {
        if (target.anchoredPosition.x < 0) {
            // Example: 3 items and moveOffset 200 put the wrapped item at x = 400, the right end
            // of the row.
            float newPos = (objList.Length-1)*moveOffset ;
            target.anchoredPosition = new Vector3(newPos, 0, 0);
            target.GetComponent<CT_UIM_NewsLine_Item>().SetNews(RandomNews);
        }
        MoveTargetNext(target, mIndex ).Play();
    }


    public string RandomNews {

        get {
            return NewsList[UniqueRandomValue];
        }
    }
    private int UniqueRandomValue {
        get {
            int randomIndex = 0;
            // Draws until the index differs from lastIndex, so the same tip never shows twice in a
            // row.
            while (true) {
                randomIndex = UnityEngine.Random.Range(0, NewsList.Length);
                if (randomIndex != lastIndex) {
                    break;
                }
            }
            lastIndex = randomIndex;
            return randomIndex;
        }
    }



    public int lastIndex;
    public string[] NewsList;



}
