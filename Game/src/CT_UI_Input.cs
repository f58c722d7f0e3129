/*
 * Forwards left and right press and release calls to the matching CT_Event input methods.
 */
using UnityEngine;

public class CT_UI_Input : MonoBehaviour {

	public void OnLeft_Down()
	{
		CT_Event.OnInput_Left_Down();
	}
	public void OnLeft_Up()
	{
		CT_Event.OnInput_Left_Up();
	}

	public void OnRight_Down()
	{
		CT_Event.OnInput_Right_Down();
	}
	public void OnRight_Up()
	{
		CT_Event.OnInput_Right_Up();
	}
	
}
