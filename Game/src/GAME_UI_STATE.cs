/// <summary>
/// In-game views. GAME_OVER and GAME_EMPTY have no view of their own.
/// </summary>
public enum GAME_UI_STATE
{
    GAME_VIEW,
    PAUSE_WINDOW,
    GAME_RESULT,
    GAME_OVER,
    GAME_EMPTY
}
