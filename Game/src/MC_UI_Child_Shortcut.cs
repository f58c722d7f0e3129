/*
 * One shortcut row: a click reports its number and current building index to the owning MC_UI, and
 * UpdateView refreshes the label after an assignment.
 */
using UnityEngine;
using UnityEngine.UI;

public class MC_UI_Child_Shortcut : MonoBehaviour 
{
	public Button mBtn;
	public Text txtShortcutNumber;
	public Text txtShortcutContent;
    public int currentNumber;
    public int targetBuildingIndex;
    public string currentContent;
    MC_UI parent;

	void Start () 
	{
		mBtn.onClick.AddListener(OnButtonClick);
	}

	private void OnButtonClick () 
	{
		if (parent != null)
		{
            parent.OnShortcutClick(currentNumber,targetBuildingIndex);
		}
	}
	
	public void InitShortcut(MC_UI _parent, int number, string building_name, int building_index)
	{
		parent = _parent;
        currentNumber = number;
        txtShortcutNumber.text = "Shortcut " + number;
        UpdateView(building_index, building_name);
	}

    public void UpdateView(int building_index ,string building_name)
    {
        // currentContent keeps the name as given, while the label shows it with Pool_Holder_
        // removed.
        currentContent = building_name;
        targetBuildingIndex = building_index;
        // building_name must not be null here, since Contains is called on it.
        if (building_name.Contains("Pool_Holder_"))
        {
            building_name = building_name.Replace("Pool_Holder_", string.Empty);
        }
        txtShortcutContent.text = building_name;
        // An empty name means no building is assigned yet, so a prompt is shown instead.
        if (building_name != string.Empty)
        {
            txtShortcutContent.text = building_name;
        }
        else
        {
            txtShortcutContent.text = " - Register Shortcut - ";
        }
    }
}
