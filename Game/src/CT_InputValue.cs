/*
 * Labelled integer input row whose add button passes the typed number to the callback set by
 * InitDebugValue. Without a callback, clicks do nothing.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public class CT_InputValue : MonoBehaviour {

	public Text txtName;
	public InputField inputVal;
	public Button btnAdd;
	public Action<int> onAddValue;
	public void InitDebugValue(string name, int baseValue, Action<int> callback = null){
		txtName.text = name;
		inputVal.text = baseValue.ToString ("F0");
		onAddValue = callback;
	}

	void Start () {
		btnAdd.onClick.AddListener (OnAddValue);
	}

	void OnAddValue(){
		if (onAddValue != null) {
			onAddValue.Invoke (GetValue);
		}
	}

	public int GetValue{
		get{
			// Text that won't parse as an int gives 0.
			int val = 0;
			try{
				val = int.Parse(inputVal.text);
			}catch(Exception){
			}
			return val;
		}
	}
}
