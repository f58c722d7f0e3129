using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// One piece of a map layout: its BUILDIING_NAMES id, world position and rotation. In JSON the
/// position is [x, y, z] and the rotation the quaternion [x, y, z, w], written and read back
/// exactly; Vector3 and Quaternion themselves are not serialized (their derived properties, such
/// as normalized, would loop).
/// </summary>
[System.Serializable]
public class DH_BuildingData
{
    public int building_id;

    [JsonIgnore]
    public Vector3 building_post;

    [JsonIgnore]
    public Quaternion building_rot = Quaternion.identity;

    [JsonProperty("building_post", ObjectCreationHandling = ObjectCreationHandling.Replace)]
    float[] PostValues
    {
        get { return new float[] { building_post.x, building_post.y, building_post.z }; }
        set { building_post = new Vector3(value[0], value[1], value[2]); }
    }

    [JsonProperty("building_rot", ObjectCreationHandling = ObjectCreationHandling.Replace)]
    float[] RotValues
    {
        get { return new float[] { building_rot.x, building_rot.y, building_rot.z, building_rot.w }; }
        set { building_rot = new Quaternion(value[0], value[1], value[2], value[3]); }
    }
}
