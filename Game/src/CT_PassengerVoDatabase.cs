using UnityEngine;
using System.Collections.Generic;
using Newtonsoft.Json;

/// <summary>
/// Voice-over lines per cast. The text shown is also the clip name MC_AudioController loads from
/// "Voice Over/&lt;cast&gt;/&lt;state&gt;/".
/// </summary>
public class CT_PassengerVoDatabase : MonoBehaviour
{
    public TextAsset Data_VoiceOver;

    // Keyed by VO_CAST name in the JSON, e.g. { "MALE": [ { "Request": ..., ... } ] }.
    public Dictionary<VO_CAST, List<DH_PassengerVO>> VO_Data;

    public void LoadData()
    {
        VO_Data = JsonConvert.DeserializeObject<Dictionary<VO_CAST, List<DH_PassengerVO>>>(Data_VoiceOver.ToString());
    }

    /// <summary>
    /// A random line of the cast for the state. A cast or state with no line gives the state's
    /// name, e.g. "MAD".
    /// </summary>
    public string GetRandomVO(VO_CAST cast, VO_GAME_STATE state)
    {
        List<string> lines = new List<string>();

        List<DH_PassengerVO> castLines;
        if (VO_Data.TryGetValue(cast, out castLines))
        {
            for (int i = 0; i < castLines.Count; i++)
            {
                string line = GetLine(castLines[i], state);
                if (!string.IsNullOrEmpty(line)) lines.Add(line);
            }
        }

        if (lines.Count == 0) return state.ToString();

        return lines[Random.Range(0, lines.Count)];
    }

    string GetLine(DH_PassengerVO vo, VO_GAME_STATE state)
    {
        string result = null;
        switch (state)
        {
            case VO_GAME_STATE.REQUEST_TAXI:
                result = vo.Request;
                break;
            case VO_GAME_STATE.ON_PICKED_UP:
                result = vo.Pick_Up;
                break;
            case VO_GAME_STATE.MAD:
                result = vo.Mad;
                break;
            case VO_GAME_STATE.ON_ARRIVED:
                result = vo.Arrived;
                break;
            default:
                break;
        }
        return result;
    }
}
