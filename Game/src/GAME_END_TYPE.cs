/// <summary>
/// How a round ended: the timer ran out or the player quit from pause.
/// </summary>
public enum GAME_END_TYPE
{
    GAME_OVER,
    QUIT
}
