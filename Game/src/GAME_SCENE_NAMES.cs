/// <summary>
/// Scene names; the name of a member is the scene's name in the build list.
/// </summary>
public enum GAME_SCENE_NAMES
{
    SPLASH_LOAD,
    MAIN_MENU,
    GAME_PLAY
}
