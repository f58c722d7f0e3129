/*
 * Fills one collection row with a passenger's name and pick-up count, and forwards its details
 * button to the owning list along with the passenger's ID.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_Child_Collection : MonoBehaviour
{
    public int index;

    public Image imgPhoto;
    public Text txtName;
    public Text txtCount;
    public Button btnDetails;

    CT_UIM_Achievement_PasasangerCollection parent;
    public void SetData(CT_UIM_Achievement_PasasangerCollection parent, DH_PassangerData data)
    {
        // index holds the passenger ID, not the row position, and is the key into
        // Collection_Progress.
        index = data.ID;
        this.parent = parent;
        // AddListener adds rather than replaces, so if SetData runs twice on the same row, one
        // click calls the parent twice.
        btnDetails.onClick.AddListener(OnShowDetails);

        txtName.text = data.Name;
        // The count is read once here and is not refreshed until SetData runs again.
        int pickedUp = CT_GameManager.Instance.PlayerProgress.Collection_Progress[index];
        txtCount.text = pickedUp + " Pick Up";
    }

    void OnShowDetails()
    {
        parent.OnClaimAchivement(index);
    }
}
