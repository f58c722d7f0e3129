// CT_UIM_ResultStatItem.cs
//
// Use:  Displays a single stat row of the game play results.

using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_ResultStatItem : MonoBehaviour {

	// referencing
	public Text txtStatName;
	public Text txtStatValue;
	public Image imgStatValue;
	
	/// <summary>
	/// The colour tints the value's image; both text fields take the strings as given.
	/// </summary>
	public void SetStat(string title, Color stat_color, string value){
		txtStatName.text = title;
		imgStatValue.color = stat_color;
		txtStatValue.text = value;
	}
}
