/*
 * Fills one shop list entry. SetUpItemView loads the thumbnail from "Car Thumbnails/" plus the car
 * name and tints the background by price currency, with four named cars overriding to the epic
 * color. SetNotOwned greys the thumbnail and shows the buyable badge when the manager reports the
 * car can be bought, and SetSelected toggles the highlight.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_UIM_CarShop_ItemChild : MonoBehaviour
{
    public RawImage carImage;
    public Image ImgSelected;
    public Image ImgBg;
    public Image img_buyable;

	public Texture carSprite;

    public Color _normal;
    public Color _rare;
    public Color _epic;

    DH_CarData car_data;

    public void SetUpItemView(DH_CarData item_data)
    {
        car_data = item_data;

        carSprite = Resources.Load("Car Thumbnails/" + item_data.Car_Name) as Texture;

        carImage.texture = carSprite;

        switch (item_data.GetCarPriceCurrency)
        {
            case CURRENCY.SOFT_CURRENCY:
                ImgBg.color = _normal;
                break;
            case CURRENCY.HARD_CURRENCY:
                ImgBg.color = _rare;
                break;
            default:
                ImgBg.color = Color.white;
                break;
        }


        // These four names take the epic color whatever their currency.
        if (item_data.Car_Name == "RX7" || item_data.Car_Name == "NISSAN_SILVIA" || item_data.Car_Name == "INFINITI_G37X" || item_data.Car_Name == "CEFRIO")
        {
            ImgBg.color = _epic;
        }

    }

    public void SetNotOwned(bool val)
    {
        if (val)
        {
            carImage.color = Color.grey;
            // The badge is evaluated only when SetNotOwned runs, so it reflects funds at the last
            // list refresh.
            if (CT_GameManager.Instance.IsCanBuyThisCar(car_data))
                img_buyable.gameObject.SetActive(true);
            else
                img_buyable.gameObject.SetActive(false);
        }
        else
        {
            carImage.color = Color.white;
            img_buyable.gameObject.SetActive(false);
        }
    }

    public void SetSelected(bool val)
    {
        ImgSelected.gameObject.SetActive(val);
    }

}
