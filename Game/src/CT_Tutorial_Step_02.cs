/*
 * Runs the second tutorial as a list of messages that the player steps through with a button or
 * Escape. StartTutorial needs at least one message, since index 0 is shown at once. Each advance
 * shows the next message, reveals the rewards button at targetIndexToShowButtons and blocks input
 * for half a second. Going past the last message closes the overlay, removes the button's
 * listeners and invokes the completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_Tutorial_Step_02 : CT_Tutorial_Step {



    public Button btnNextTutorialStep;

    CT_Tutorial mParent;
    bool isCanNextStep = false;

    public int currentStep;

    public int targetIndexToShowButtons;


    public CT_TutorialButton tutview_btn_rewards;


    public string[] DialogMessages;

    System.Action CompleteCallback;


    public override void StartTutorial(CT_Tutorial parent, System.Action onComplete) {
        mParent = parent;
        CompleteCallback = onComplete;

        currentStep = 0;
        isCanNextStep = true;

        btnNextTutorialStep.onClick.AddListener(NextTutorial);
        btnNextTutorialStep.gameObject.SetActive(true);

        mParent.ShowFader(true);
        mParent.ShowDialog(DialogMessages[currentStep]);
    }

    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape) && isCanNextStep) {
            NextTutorial();
        }
    }


    /// <summary>
    /// The sound plays even when isCanNextStep is false. Example: with 3 messages and
    /// targetIndexToShowButtons 1, the first advance shows message 1 with the rewards button, the
    /// second shows message 2, and the third ends the tutorial.
    /// </summary>
    public override void NextTutorial() {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);


        if (isCanNextStep) {
            currentStep++;

            if (currentStep >= DialogMessages.Length) {
                // Ended: neither the button nor Escape advances again until the next start.
                isCanNextStep = false;

                mParent.ShowFader(false);

                btnNextTutorialStep.gameObject.SetActive(false);
                btnNextTutorialStep.onClick.RemoveAllListeners();


                tutview_btn_rewards.HideButton();

                if (CompleteCallback != null) {
                    CompleteCallback();
                }

            } else {

                mParent.ShowDialog(DialogMessages[currentStep]);

                if (currentStep == targetIndexToShowButtons) {
                    tutview_btn_rewards.ShowButton();
                }

                WaitTutorial();
            }



        }

    }

    void WaitTutorial() {
        isCanNextStep = false;

        Sequence tween = DOTween.Sequence();
        // Independent of Time.timeScale, which ShowFader set to 0; otherwise the lock would never
        // lift.
        tween.SetUpdate(true);
        tween.InsertCallback(0.5f, () => {
            isCanNextStep = true;
        });
        
    }
}
