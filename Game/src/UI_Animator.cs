/*
 * Base for views that show and hide, either animated or instantly; the four virtual methods do
 * nothing here, and DebugAnimate maps keypad keys 1 to 4 onto them when called.
 */
using UnityEngine;

public class UI_Animator : MonoBehaviour {

	public void DebugAnimate()
    {
		if (Input.GetKeyDown (KeyCode.Keypad1)) {
			ShowThis ();
		}
		if (Input.GetKeyDown (KeyCode.Keypad2)) {
			HideThis ();
		}
		if (Input.GetKeyDown (KeyCode.Keypad3)) {
			InstantShow ();
		}
		if (Input.GetKeyDown (KeyCode.Keypad4)) {
			InstantHide ();
		}
	}

	public virtual void ShowThis()
	{
		
	}
	
	public virtual void HideThis()
	{
		
	}

	public virtual void InstantShow()
	{
		
	}
	
	public virtual void InstantHide()
	{
		
	}
}
