/*
 * Drives a button that either runs a plain callback or acts as an On/Off toggle, showing its state
 * through the button color and the Text on its first child. InitButton and InitToggle each look up
 * the Button on this object and that Text, so the child order matters.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

public class UI_Btn_Toggle : MonoBehaviour {

	public bool isToggle;

	Button btnToggle;
	Text txtToggle;

	Color32 color_on;
	Color32 color_off;
	
	string str_on;
	string str_off;

	Action<bool> OnToggled;
    Action OnButton;

    public void InitButton(Action callback, string btn_name)
    {
        btnToggle = transform.GetComponent<Button>();
        txtToggle = transform.GetChild(0).GetComponent<Text>();

        OnButton = callback;
        btnToggle.onClick.AddListener(OnButtonClick);

        txtToggle.text = btn_name;

        color_on  = GameParam.COLOR_ORANGE;
        btnToggle.image.color = color_on;
    }

    void OnButtonClick()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        if (OnButton != null){
            OnButton();
        }
    }

	public void InitToggle()
	{
		btnToggle = transform.GetComponent<Button>();
		txtToggle = transform.GetChild(0).GetComponent<Text>();

		color_on  = GameParam.COLOR_ORANGE;
		color_off = new Color32(99, 64, 0, 255);
		
		str_on = "On";
		str_off = "Off";

		btnToggle.onClick.AddListener(OnToggle);
		UpdateView();
	}
	
	public void InitToggleCallback(Action<bool> on_toggle)
	{
		OnToggled = on_toggle;
	}
	
	/// <summary>
	/// Sets the state and refreshes the view without calling OnToggled.
	/// </summary>
	public void SetToggle(bool val)
	{
		isToggle = val;
		UpdateView();
	}

	/// <summary>
	/// The callback receives the new value before the color and label are updated.
	/// </summary>
	public void OnToggle()
	{
		isToggle = !isToggle;
		if (OnToggled != null)
		{
			OnToggled(isToggle);
		}
		UpdateView();
	}


	void UpdateView()
	{
		if (isToggle) 
		{
			btnToggle.image.color = color_on;
			txtToggle.text = str_on;
		} 
		else 
		{
			btnToggle.image.color = color_off;
			txtToggle.text = str_off;
		}
	}
}
