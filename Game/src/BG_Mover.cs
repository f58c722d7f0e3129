using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The map-selection background. Each city has its own sprite, at the index of its
/// DH_MapData.Number.
/// </summary>
public class BG_Mover : MonoBehaviour
{
    public Image[] BgImages;
    public Sprite[] CitySprites;

    /// <summary>
    /// Puts the city's sprite on every background image. A number without a sprite keeps the
    /// current one.
    /// </summary>
    public void ChangeBgSprites(int map_number)
    {
        if (map_number < 0 || map_number >= CitySprites.Length) return;

        for (int i = 0; i < BgImages.Length; i++)
        {
            BgImages[i].sprite = CitySprites[map_number];
        }
    }
}
