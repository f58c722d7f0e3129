/*
 * A title-and-value text row that can be set together or one field at a time.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_UI_ItemDetail : MonoBehaviour {
	
	public Text txtTitle;
	public Text txtDetailValue;

	public void SetDetail(string name, string value){
		txtTitle.text = name;
		txtDetailValue.text = value;
	}

	public void SetName(string value){
		txtTitle.text = value;
	}
	
	public void SetValue(string value){
		txtDetailValue.text = value;
	}
}
