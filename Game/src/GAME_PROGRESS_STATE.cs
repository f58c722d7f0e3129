/// <summary>
/// Tutorial progress, in the order a new player passes through it.
/// </summary>
public enum GAME_PROGRESS_STATE
{
    NEW_GAME,
    FIRST_INSTALL,
    FIRST_KADOSAKU,
    FREE_PLAY
}
