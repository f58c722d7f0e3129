/// <summary>
/// Map pieces. The value is the building id stored in map layouts (DH_BuildingData.building_id),
/// and the name completes the resource names, e.g. id 3 is "Buildings Holder/Pool_Holder_003_ROAD_CROSS"
/// and "MP_003_ROAD_CROSS". Ids run 0..count-1 without gaps.
/// </summary>
public enum BUILDIING_NAMES
{
    ROAD_STRAIGHT,
    ROAD_CORNER,
    ROAD_T_JUNCTION,
    ROAD_CROSS,
    ROAD_DEAD_END,
    ROAD_JUMP,
    ROAD_BRIDGE,
    BUILDING_SMALL,
    BUILDING_MEDIUM,
    BUILDING_LARGE,
    PARK,
    TREE
}
