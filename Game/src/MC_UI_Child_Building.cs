/*
 * A building button in the shortcut panel that passes its index and name to the owning MC_UI when
 * clicked; clicks before InitBuildingButton are ignored.
 */
using UnityEngine;
using UnityEngine.UI;

public class MC_UI_Child_Building : MonoBehaviour 
{
	private MC_UI mParent;
	public int building_index;
	public string building_name;
	public Button mBtn;
	public Text txtBuildingName;

	void Start () 
	{
		mBtn.onClick.AddListener(OnButtonClick);
	}

	private void OnButtonClick () 
	{
		if (mParent != null)
		{
			mParent.OnBuildingClick(building_index,building_name);
		}
	}
	
	public void InitBuildingButton(MC_UI parent, int index, string name)
	{
		mParent = parent;
		building_index = index;
		building_name = name;
		// Every Pool_Holder_ occurrence is removed from the stored name too, so the name sent on
		// click is the shortened one.
		if (building_name.Contains("Pool_Holder_"))
		{
			building_name = building_name.Replace("Pool_Holder_",string.Empty);
		}
		txtBuildingName.text = building_name;
	}

}
