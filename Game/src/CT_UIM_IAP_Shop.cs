/*
 * Runs the in-game shop as a horizontal row of item cards. The row is built once from the IAP
 * database and refreshed on later opens. A card click stores its data in Last_IAP_Data and asks
 * for confirmation. Confirming either spends gold and grants the rewards, or starts a store
 * purchase whose callback grants them. That one field links the click, the confirmation, the
 * callback and the restore step. Show and hide play staggered per-card animations through a shared
 * sequence.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;
using Fentaza.IAP;

public class CT_UIM_IAP_Shop : MonoBehaviour {
	
	public bool isInitialized;
	
	public GameObject map_item_prefab;
	public RectTransform ListParent;
	public List<CT_UIM_IAP_Shop_Item> ChildList;
	private Sequence animatorSeq;
	
	public float x_spacing = 180f;

	private DH_IAP_Data Last_IAP_Data;
	
	void Start(){
		isInitialized = false;
	}
	
	/// <summary>
	/// The first call builds the cards, and later calls only repaint them. Start sets isInitialized
	/// to false.
	/// </summary>
	public void InitView(){
		if(isInitialized){
			UpdateItemList();
		}
		else{
			GenerateItemList();
		}
	}
	
	private void GenerateItemList(){
		for(int i=0; i<CT_GameManager.Instance.IAP_Database.IAP_DATA.Count; i++){
			CreateShopItem(i);
		}
		// Width grows with the item count, e.g. 5 items × 180 = 900, at a fixed height of 260.
		ListParent.sizeDelta = new Vector2(ChildList.Count * x_spacing, 260f);
		isInitialized = true;
	}
	
	private void UpdateItemList(){
		for(int i=0; i<ChildList.Count; i++){
			ChildList[i].UpdateView();
		}
		
	}
	
	private void CreateShopItem(int index){
		GameObject itemObj = Instantiate(map_item_prefab, transform.position, Quaternion.identity);
		
		itemObj.transform.SetParent(ListParent);
		
		// Items sit left to right at 0, 180, 360 and so on.
		float x = index * x_spacing;
		Vector3 pos = new Vector3(x,0,0);
		
		itemObj.transform.localPosition = pos;
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localRotation = Quaternion.identity;
		itemObj.name = "Map_" + index.ToString("000");
		
		CT_UIM_IAP_Shop_Item tItem = itemObj.GetComponent<CT_UIM_IAP_Shop_Item>();
		tItem.InitView(index, this);
		
		ChildList.Add(tItem);
	}
	
	public void OnChildClicked(int childIndex)
	{
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		// Kept until the purchase finishes, so a second click before the callback replaces what
		// gets rewarded.
		Last_IAP_Data = ChildList[childIndex].IAP_Data;

		CT_UIM_PopWindow.Instance.Show_YesNo_Dialog ("Purchase " + Last_IAP_Data.Name + " ?", OnConfirmBuy);


	}

	private void OnConfirmBuy(){

		switch (Last_IAP_Data.GetPriceCurrency) {
		case CURRENCY.HARD_CURRENCY:
			// Equal gold is enough. Content types and values are read as parallel arrays by the
			// same index.
			if(CT_GameManager.Instance.PlayerProgress.Player_Gold >= Last_IAP_Data.Price){
				CT_GameManager.Instance.GiveGold(-Last_IAP_Data.Price);
				for(int i=0; i<Last_IAP_Data.GetContentTypes.Length; i++){
					
					CT_GameManager.Instance.GiveReward(Last_IAP_Data.GetContentTypes[i],  Last_IAP_Data.GetContentValues[i] );	
				}
			}
			else{
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Not Enough Gold");
			}
			break;
		case CURRENCY.IAP:
			IAPManager.Instance.PurchaseIAP(Last_IAP_Data.Unibill_ID, IAPCallback);
			break;
		default:
			break;
		}
	}

	private void IAPCallback(IAP_RESULT result){
		switch (result) {
		case IAP_RESULT.IAP_FAILED:
			
			// For this one product a failure tries a purchase restore instead of reporting
			// failure.
			if( Last_IAP_Data.Unibill_ID == "com.madtaxi.starter001")
			{
				AutoRestorePurchase();
			}
			else{
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Purchase Failed");
			}
			break;
		case IAP_RESULT.IAP_SUCCESS:
			CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Purchase Completed");
			for(int i=0; i<Last_IAP_Data.GetContentTypes.Length; i++){
				
				CT_GameManager.Instance.GiveReward(Last_IAP_Data.GetContentTypes[i],  Last_IAP_Data.GetContentValues[i] );	
			}
			break;
		default:
			break;
		}


	}

	private void AutoRestorePurchase(){
		
		// A saved restore flag stops a second restore.
		if(CT_GameManager.Instance.PlayerProgress.is_restored_purchase){
			CT_UIM_PopWindow.Instance.Show_Ok_Dialog("You Already Have This Item",0f);
			return;
		}
		
		TTIAP.RestorePurchase((req)=>{
			
			// The license is granted only when the restore succeeds and includes this product;
			// other results show nothing.
			if(req.IsSuccess && req.ItemIds.Contains("com.madtaxi.starter001")){
				
				CT_GameManager.Instance.GiveGoldLicense();
				
				CT_UIM_PopWindow.Instance.Show_Ok_Dialog("Restore Purchase Completed");
			}
			
			
		});
	}


	private void InitAnimator(){
		
		if(animatorSeq != null && animatorSeq.IsActive()){
			animatorSeq.Kill();
		}
		animatorSeq = DOTween.Sequence();
	}
	
	public void ShowAllItem(){
		// Item i appears at 0.05 × i seconds, e.g. the fourth at 0.15s. Rebuilding the sequence
		// cancels a pending hide.
		InitAnimator();
		
		for(int i=0; i<ChildList.Count; i++){
			InsertShowCallBack(0.05f * i, i);
		}
	}

	public void HideAllItem(){
		InitAnimator();
		
		for(int i=0; i<ChildList.Count; i++){
			InsertHideCallBack(0.05f * i, i);
		}
	}

	private void InsertShowCallBack(float time, int index){
		animatorSeq.InsertCallback (time, ()=>{
			ChildList[index].ShowItem();
		});
	}

	private void InsertHideCallBack(float time, int index){
		animatorSeq.InsertCallback (time, ()=>{
			ChildList[index].HideItem();
		});
	}
}
