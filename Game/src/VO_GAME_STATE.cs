/// <summary>
/// When a passenger speaks. The name is the voice-over folder.
/// </summary>
public enum VO_GAME_STATE
{
    REQUEST_TAXI,
    ON_PICKED_UP,
    MAD,
    ON_ARRIVED
}
