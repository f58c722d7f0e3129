/*
 * Builds and runs a horizontal car shop list. InitList reads the car data and equipped index from
 * the game manager, creates one item per car on the first call only, then selects the equipped car
 * and animates the scroll to it. Selecting an item equips it if owned, refreshes every item, the
 * stats panel and, through an event, the displayed model. The buy button drives an owned car, asks
 * to confirm a purchase, or reports that the car is unavailable. Items are appended in CarSetting
 * order, so ShopItems[i] always describes CarSetting[i].
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine.UI;

public class CT_UIM_CarShop : MonoBehaviour
{
    /// <summary>
    /// Set by the first InitList; later calls only reselect and scroll without creating items.
    /// </summary>
    public bool isStoreInitialzed;

    public RectTransform CarShopListParent;
    public GameObject CarItemPrefab;

    public Button btnBuy;

    public ScrollRect mScroll;

    public Image[] CarStatsBar;

    public Text txtCarName;
    public Text txtNOS;
    public Text txtSWAG;

    public Text txtBtnDrive;
    public Text txtCarPrice;

    public Image imgCurrency_Cash;
    public Image imgCurrency_Gold;

    public Image imgLocked;

    /// <summary>
    /// Set by WaitTransition and cleared 0.5 s later; while it is true, OnChildClick ignores
    /// clicks.
    /// </summary>
    bool isWaitChildClick = false;
    int currentCarIndex;
    List<DH_CarData> CarSetting;
    DH_CarBaseSetting BaseSetting;


    /// <summary>
    /// Value the scroll tween animates; scroll_start is where the next InitList starts the list,
    /// and scroll_end is the target.
    /// </summary>
    float current_scroll;
    float scroll_start;
    float scroll_end;

    public List<CT_UIM_CarShop_ItemChild> ShopItems;


    void Start()
    {
        btnBuy.onClick.AddListener(OnButtonBuy);
        isStoreInitialzed = false;
    }

    public void InitList()
    {
        isWaitChildClick = false;

        // Inertia stays off until the scroll tween completes.
        mScroll.inertia = false;

        // scroll_start comes from the previous ScrollToCurrentCar and is zero on the first open.
        current_scroll = scroll_start;
        mScroll.horizontalNormalizedPosition = current_scroll;

        BaseSetting = CT_GameManager.Instance.CarSetting_Database.BaseSetting;

        CarSetting = CT_GameManager.Instance.CarSetting_Database.CarData;
        currentCarIndex = CT_GameManager.Instance.PlayerProgress.equiped_car_index;
        
        if (isStoreInitialzed)
        {
            // Already built: only reselect the equipped car and scroll to it.
            OnChildClick(currentCarIndex);
            ScrollToCurrentCar();

            return;
        }
        

        // Creation order keeps ShopItems indices equal to CarSetting indices, which UpdateItemView
        // and the click lambdas rely on.
        for (int i = 0; i < CarSetting.Count; ++i)
        {
            CreateShopItem(i);
        }

        OnChildClick(currentCarIndex);

        ScrollToCurrentCar();

        isStoreInitialzed = true;
    }

    

    public void ScrollToCurrentCar()
    {
        // Target is the car's share of the list. Example: index 3 of 10 cars gives 0.3 and a start
        // of 0.8, while index 7 gives 0.7 and a start of 0.2.
        scroll_end = (float)currentCarIndex / (float)CarSetting.Count;

        if (scroll_end < 0.5f)
            scroll_start = scroll_end + 0.5f;
        else
            scroll_start = scroll_end - 0.5f;

        // Runs on unscaled time via SetUpdate(true) and writes each step to the ScrollRect,
        // starting from the current value of current_scroll.
        DOTween.To(()=> current_scroll, x=> current_scroll = x, scroll_end, 0.5f).SetEase(Ease.OutSine).SetUpdate(true).OnUpdate(()=> 
        {
            mScroll.horizontalNormalizedPosition = current_scroll;
        }).OnComplete(()=>
        {
            mScroll.inertia = true;
        });
    }

    private void UpdateListView()
    {
        for (int i = 0; i < ShopItems.Count; ++i)
        {
            UpdateItemView(i);
        }

        // Content width is 100 units per available car, so 6 available cars give a 600 by 100
        // area.
        CarShopListParent.sizeDelta = new Vector2(CT_GameManager.Instance.PlayerProgress.GetTotalAvailableCar * 100, 100);
    }

    private void CreateShopItem(int index)
    {
        GameObject item = Instantiate(CarItemPrefab, transform.position, Quaternion.identity);

        item.transform.SetParent(CarShopListParent);
        item.transform.localPosition = Vector3.zero;
        item.transform.localScale = Vector3.one;
        item.transform.localRotation = Quaternion.identity;

        item.name = "CarItem_" + CarSetting[index].Car_Name;

        // The lambda captures this call's index, so each button selects its own car.
        item.GetComponent<Button>().onClick.AddListener(() => OnChildClick(index));

        CT_UIM_CarShop_ItemChild itemView = item.GetComponent<CT_UIM_CarShop_ItemChild>();

        itemView.SetUpItemView(CarSetting[index]);
        ShopItems.Add(itemView);

        UpdateItemView(index);
    }

    private void UpdateItemView(int index)
    {
        // A car not owned is greyed and can show the buyable badge.
        if (CT_GameManager.Instance.IsThisCarOwned(index))
            ShopItems[index].SetNotOwned(false);
        else
            ShopItems[index].SetNotOwned(true);

        if (index == currentCarIndex)
            ShopItems[index].SetSelected(true);
        else
            ShopItems[index].SetSelected(false);

        // Locked cars are hidden entirely; any other status keeps the item visible.
        if (CT_GameManager.Instance.PlayerProgress.CarProgress_Status[index] == UNLOCK_STATUS.LOCKED)
            ShopItems[index].gameObject.SetActive(false);
        else
            ShopItems[index].gameObject.SetActive(true);
    }

    /// <summary>
    /// Unowned cars are previewed but not equipped, so equipped_car_index keeps the last owned
    /// choice.
    /// </summary>
    public void OnChildClick(int index)
    {
        if (isWaitChildClick)
            return;

        // Starts the half-second block before any work, so rapid clicks run this body once.
        WaitTransition();
        
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);

        DH_CarData newCar = CarSetting[index];

        currentCarIndex = index;

        if (CT_GameManager.Instance.IsThisCarOwned(currentCarIndex))
            CT_GameManager.Instance.EquipCar(currentCarIndex);

        UpdateListView();

        UpdateCarDetails();
        UpdateCarMesh(currentCarIndex);
    }

    private void WaitTransition()
    {
        isWaitChildClick = true;
        Sequence sq = DOTween.Sequence();
        // Unscaled, like the list scroll, so the wait ends while Time.timeScale is 0.
        sq.SetUpdate(true);

        // The wait runs on unscaled time, set just above.
        sq.InsertCallback(.5f, () => isWaitChildClick = false);
    }

    public void UpdateCarMesh(int index)
    {
        // The generator skips a request for the car it already shows.
        CT_Event.GenerateCarMesh(CarSetting[index]);
    }


    public void UpdateCarDetails()
    {
        // Handling is the mean of Turn_Degree and Brake. Example: 6 and 4 give 5, which with
        // MaxPoint 10 fills half the bar.
        float HandlingSetting = (CarSetting[currentCarIndex].Turn_Degree + CarSetting[currentCarIndex].Brake) * .5f;

        // Each bar shows its stat divided by MaxPoint, and Image clamps fillAmount to the range 0
        // to 1.
        CarStatsBar[0].fillAmount = CarSetting[currentCarIndex].Max_Speed / BaseSetting.MaxPoint;
        CarStatsBar[1].fillAmount = CarSetting[currentCarIndex].Acceleration / BaseSetting.MaxPoint;
        CarStatsBar[2].fillAmount = HandlingSetting / BaseSetting.MaxPoint;
        CarStatsBar[3].fillAmount = CarSetting[currentCarIndex].Bonus_Time / BaseSetting.MaxPoint;


        string carName = CarSetting[currentCarIndex].InGame_Name;

        // Underscores become spaces for display, so "A_B" shows as "A B".
        carName = carName.Replace("_", " ");

        txtCarName.text = carName;

        // F1 keeps one decimal, so a value of 1.5 shows as "NOS : x1.5".
        txtNOS.text = "NOS : " + "x" + CarSetting[currentCarIndex].GetNOS.ToString("F1");
        txtSWAG.text = "SWAG : " + "x" + CarSetting[currentCarIndex].GetSWAG.ToString("F1");

        // Three states: an owned car shows Drive; an available car shows its price and currency
        // icon; any other car shows its unlock method and the lock icon.
        if (CT_GameManager.Instance.IsThisCarOwned(currentCarIndex))
        {
            txtBtnDrive.gameObject.SetActive(true);
            txtCarPrice.gameObject.SetActive(false);

            txtBtnDrive.text = "Drive";

            imgCurrency_Gold.gameObject.SetActive(false);
            imgCurrency_Cash.gameObject.SetActive(false);

            imgLocked.gameObject.SetActive(false);
        }
        else if (CT_GameManager.Instance.IsThisCarAvailable(currentCarIndex))
        {
            txtBtnDrive.gameObject.SetActive(false);
            txtCarPrice.gameObject.SetActive(true);

            txtCarPrice.text = CT_GameManager.Instance.GetCarPrice(currentCarIndex).ToString();

            imgLocked.gameObject.SetActive(false);

            // Hard currency shows the gold icon; any other currency shows cash.
            if (CT_GameManager.Instance.GetCarPriceCurrency(currentCarIndex) == CURRENCY.HARD_CURRENCY)
            {
                imgCurrency_Gold.gameObject.SetActive(true);
                imgCurrency_Cash.gameObject.SetActive(false);
            }
            else
            {
                imgCurrency_Gold.gameObject.SetActive(false);
                imgCurrency_Cash.gameObject.SetActive(true);
            }
        }
        else
        {
            txtBtnDrive.gameObject.SetActive(false);
            txtCarPrice.gameObject.SetActive(true);

            txtCarPrice.text = CT_GameManager.Instance.GetUnlockMethod(currentCarIndex);

            imgLocked.gameObject.SetActive(true);

            imgCurrency_Gold.gameObject.SetActive(false);
            imgCurrency_Cash.gameObject.SetActive(false);
        }
        

    }


    void OnButtonBuy()
    {
        CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);

        //analytics
        GAME_ANALYTIC _analyticType = GAME_ANALYTIC.USER_INPUT;
        Dictionary<string, object> _eventData = new Dictionary<string, object>();
        _eventData.Add("buttonName", ANALYTIC_BUTTONS.Button_Purchase_Car + "");
        // The analytics event is pushed on every press, before ownership is checked.
        CT_Event.PushAnalytic(_analyticType, _eventData);

        // Owned: equip the car and go straight to map selection.
        if (CT_GameManager.Instance.IsThisCarOwned(currentCarIndex))
        {
            CT_GameManager.Instance.EquipCar(currentCarIndex);
            CT_Event.ChangeView_UI(MAIN_UI_STATE.MAP_SELECTION);
        }
        else
        {
            if (CT_GameManager.Instance.IsThisCarAvailable(currentCarIndex))
            {
                CT_UIM_PopWindow.Instance.Show_YesNo_Dialog("Buy This Vehicle ?", OnConfirmBuy);
            }
            else
            {
                CT_UIM_PopWindow.Instance.Show_Ok_Dialog("This Car Is Not Available Yet");
            }
        }
    }

    /// <summary>
    /// Runs when the dialog is confirmed. Affordability is checked again here, and a shortfall
    /// message names the currency.
    /// </summary>
    private void OnConfirmBuy()
    {
        if (CT_GameManager.Instance.IsCanBuyThisCar(currentCarIndex))
        {
            CT_GameManager.Instance.BuyCar(currentCarIndex);
            UpdateListView();
            UpdateCarDetails();
        }
        else
        {
            if(CT_GameManager.Instance.GetCarPriceCurrency(currentCarIndex) == CURRENCY.SOFT_CURRENCY)
            {
                CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Not Enough Cash", 0.2f);
            }
            else
            {
                CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Not Enough Gold", 0.2f);
            }
        }
    }

    /// <summary>
    /// Leaving while an unowned car is previewed rebuilds the equipped car's model; an owned
    /// selection was already equipped in OnChildClick.
    /// </summary>
    public void BackToMainMenu()
    {
        if (!CT_GameManager.Instance.IsThisCarOwned(currentCarIndex))
            UpdateCarMesh(CT_GameManager.Instance.PlayerProgress.equiped_car_index);
    }
}
