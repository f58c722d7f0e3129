/*
 * Runs the first tutorial as a list of messages that the player advances with a button or Escape.
 * Each advance shows the next message, reveals the drive button at targetIndexToShowButtons and
 * locks input for half a second. Passing the last message closes the overlay, unwires the button
 * and calls the completion callback.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_Tutorial_Step_01 : CT_Tutorial_Step {



    public Button btnNextTutorialStep;

    CT_Tutorial mParent;
    bool isCanNextStep = false;

    public int currentStep;

    public int targetIndexToShowButtons ;


    public CT_TutorialButton tutview_driveBtn;


    public string[] DialogMessages;

    System.Action CompleteCallback;


    public override void StartTutorial(CT_Tutorial parent, System.Action onComplete) {
        mParent = parent;
        CompleteCallback = onComplete;

        currentStep = 0;
        isCanNextStep = true;

        btnNextTutorialStep.onClick.AddListener(NextTutorial);

        mParent.ShowFader(true);

        btnNextTutorialStep.gameObject.SetActive(true);

        mParent.ShowDialog(DialogMessages[currentStep]);
    }


    void Update() {

        if (Input.GetKeyDown(KeyCode.Escape) && isCanNextStep) {
            NextTutorial();
        }
    }

    /// <summary>
    /// The click sound plays on every call, even while input is locked. Example: with 4 messages
    /// and targetIndexToShowButtons 2, the advances show message 1, then message 2 with the drive
    /// button, then message 3, and the fourth advance ends the tutorial.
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


                tutview_driveBtn.HideButton();

                if (CompleteCallback != null) {
                    CompleteCallback();
                }

            } else {

                mParent.ShowDialog(DialogMessages[currentStep]);

                if (currentStep == targetIndexToShowButtons) {
                    tutview_driveBtn.ShowButton();
                }

                WaitTutorial();
            }



        }

    }

    void WaitTutorial() {
        isCanNextStep = false;

        Sequence tween = DOTween.Sequence();
        // Unscaled update: the overlay set the time scale to 0, so a scaled delay would never
        // fire.
        tween.SetUpdate(true);
        tween.InsertCallback(0.5f, () => {
            isCanNextStep = true;
        });
    }
}
