/*
 * One shop card. InitView binds it to a database entry by index and to the shop that owns it.
 * UpdateView repaints it from that entry, and a buy click hands the index back to the shop.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_UIM_IAP_Shop_Item : MonoBehaviour {

	private CT_UIM_IAP_Shop parent;

	[HideInInspector]
	public DH_IAP_Data IAP_Data;
	public int itemIndex;
	public UI_Showing_Card item_animator;

	public Button btnBuy;
	public Text txtItemName;
	public Text txtItemPrice;
	public Text txtItemContent;

	public Image imgItemBg;
	public Image imgItemImage;
	public Image imgCurrencyIcon;

	public Sprite spr_soft_curr;
	public Sprite spr_hard_curr;

	public void InitView(int index, CT_UIM_IAP_Shop par){
		itemIndex = index;
		parent = par;
		
		IAP_Data = CT_GameManager.Instance.IAP_Database.IAP_DATA[index];
		
		btnBuy.onClick.AddListener(()=>OnItemClicked());
		
		
		UpdateView();
	}

	public void UpdateView(){
		
		txtItemName.text = IAP_Data.Name;

		imgItemImage.sprite = Resources.Load<Sprite>("Shop Item/" + IAP_Data.ImageName);
		
		// Store-priced items show the store's localized price when an IAPManager exists, and
		// otherwise the database price to two decimals. Other currencies show the currency icon
		// instead.
		if( IAP_Data.GetPriceCurrency == CURRENCY.IAP){
			imgItemBg.sprite = spr_hard_curr;
			imgCurrencyIcon.gameObject.SetActive(false);
			if (IAPManager.Instance)
			{
				txtItemPrice.text = IAPManager.Instance.IAPLocalPrice(IAP_Data.Unibill_ID);
			}	
			else
			{
				txtItemPrice.text = IAP_Data.Price.ToString("F2");
			}
		}
		else{
			imgItemBg.sprite  = spr_soft_curr;
			imgCurrencyIcon.gameObject.SetActive(true);
			txtItemPrice.text = IAP_Data.Price.ToString("F2");
		}
		txtItemContent.text = IAP_Data.GetContentDetails;
	}

	public void ShowItem(){
		item_animator.ShowThis();
	}
	
	public void HideItem(){
		item_animator.HideThis();
	}
	
	private void OnItemClicked(){
		parent.OnChildClicked(itemIndex);
	}
}
