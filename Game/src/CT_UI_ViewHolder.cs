/*
 * Maps each main-menu state to the UI_Animator that CT_UI_Controller shows or hides; VEHICLES maps
 * to the car shop view.
 */
using UnityEngine;

public class CT_UI_ViewHolder : MonoBehaviour
{
    public UI_Animator VIEW_MAIN_MENU;
    public UI_Animator VIEW_KADO_SAKU;
    public UI_Animator VIEW_CAR_SHOP;
    public UI_Animator VIEW_IAP_SHOP;
    public UI_Animator VIEW_ACHIEVEMENT;
    public UI_Animator VIEW_SETTING;
    public UI_Animator VIEW_MAP_SELECTION;

    public UI_Animator GetView(MAIN_UI_STATE TargetView)
    {
        // A state with no case returns null, and CT_UI_Controller calls ShowThis and HideThis on
        // the result without a check, so each state used for navigation needs a case here.
        UI_Animator animator = null;
        switch (TargetView)
        {
            case MAIN_UI_STATE.MAIN_MENU:
                animator = VIEW_MAIN_MENU;
                break;

            case MAIN_UI_STATE.KADO_SAKU:
                animator = VIEW_KADO_SAKU;
                break;

            case MAIN_UI_STATE.ACHIEVEMENT:
                animator = VIEW_ACHIEVEMENT;
                break;

            case MAIN_UI_STATE.VEHICLES:
                animator = VIEW_CAR_SHOP;
                break;

            case MAIN_UI_STATE.IAP_SHOP:
                animator = VIEW_IAP_SHOP;
                break;

            case MAIN_UI_STATE.SETTING:
                animator = VIEW_SETTING;
                break;

            case MAIN_UI_STATE.MAP_SELECTION:
                animator = VIEW_MAP_SELECTION;
                break;
        }

        return animator;
    }
}
