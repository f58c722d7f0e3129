/*
 * Base for tutorial steps; both virtual hooks do nothing unless overridden.
 */
using UnityEngine;


public class CT_Tutorial_Step : MonoBehaviour {

    public  virtual void StartTutorial(CT_Tutorial parent, System.Action onComplete) {

    }

    public virtual void NextTutorial() {
    
    }
}
