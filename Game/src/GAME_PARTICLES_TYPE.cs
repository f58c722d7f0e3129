/// <summary>
/// The value is the index into CT_ParticleSpawner.ParticleList, so the pools must follow this order.
/// </summary>
public enum GAME_PARTICLES_TYPE
{
    ON_HIT_OBJECTS,
    ON_ACTION,
    ON_RESET_CAR_POST,
    LEAF,
    GET_PASSENGER,
    DROP_PASSENGER,
    GET_CASH,
    GET_GOLD
}
