/// <summary>
/// Main-menu views; CT_UI_ViewHolder maps each to its view.
/// </summary>
public enum MAIN_UI_STATE
{
    MAIN_MENU,
    KADO_SAKU,
    VEHICLES,
    IAP_SHOP,
    ACHIEVEMENT,
    SETTING,
    MAP_SELECTION
}
