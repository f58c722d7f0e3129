/*
 * Switches the achievement screen between a list tab and a passenger collection tab. Start wires
 * both buttons. Each handler plays the button sound, shows one tab's content, hides the other, and
 * sets the title text.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_Achievement : MonoBehaviour
{
    public CT_UIM_Achievement_List Achivement_List;
    public CT_UIM_Achievement_PasasangerCollection Achivement_Collection;

    public Text txtTabTitle;

    public Button btnList;
    public Button btnCollection;

    void Start()
    {
        btnList.onClick.AddListener(OnList);
        btnCollection.onClick.AddListener(OnCollection);
    }

    public void OnList()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        Achivement_List.SetActive(true);
        // On the collection, SetActive(false) only hides its scroll view, so rows built earlier
        // are kept for the next show.
        Achivement_Collection.SetActive(false);
        txtTabTitle.text = "Achievement List";
    }

    private void OnCollection()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
        Achivement_List.SetActive(false);
        Achivement_Collection.SetActive(true);
        txtTabTitle.text = "Passanger Collection";
    }
}
