/*
 * Lists the cities vertically and keeps the detail panel on the selected one. The list is built
 * once from the map database, and later opens refresh the items. Every path ends by selecting
 * PlayerProgress.LastCityIndex. A click stores that index, refills the detail panel and repaints
 * all items. Locked cities can still be selected, because the detail panel hides the play button
 * for them.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class CT_UIM_MapSelection : MonoBehaviour {

	public bool isInitialized;

	public CT_UIM_MapDetails map_detail;

	public GameObject map_item_prefab;
	public RectTransform ListParent;
	public List<CT_UIM_MapSelection_Item> ChildList;
	private Sequence animatorSeq;

	public float y_spacing = 50f;

	void Start(){
		isInitialized = false;
	}

	public void InitView(){
		if(isInitialized){
			UpdateMapList();
			// Reapplies the saved selection so the details reflect current reputation.
			OnChildClicked(CT_GameManager.Instance.PlayerProgress.LastCityIndex, false);
		}
		else{
			GenerateMapList();
		}
	}

	private void GenerateMapList(){
		for(int i=0; i<CT_GameManager.Instance.Map_Database.CityData.Count; i++){
			CreateMapItem(i);
		}
		// Height grows with the city count, e.g. 8 × 50 = 400, at a fixed width of 290.
		ListParent.sizeDelta = new Vector2(290f, ChildList.Count * y_spacing);
		isInitialized = true;
		OnChildClicked(CT_GameManager.Instance.PlayerProgress.LastCityIndex, false);
	}

	private void UpdateMapList(){
		for(int i=0; i<ChildList.Count; i++){
			ChildList[i].UpdateView();
		}
		
	}

	private void CreateMapItem(int index){
		GameObject itemObj = Instantiate(map_item_prefab, transform.position, Quaternion.identity);
		
		itemObj.transform.SetParent(ListParent);

		// Negative y stacks items downward from the top.
		float y = index * y_spacing;
		Vector3 pos = new Vector3(0,-y,0);

		itemObj.GetComponent<RectTransform>().anchoredPosition = pos;
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localRotation = Quaternion.identity;
		itemObj.name = "Map_" + index.ToString("000");

		CT_UIM_MapSelection_Item tItem = itemObj.GetComponent<CT_UIM_MapSelection_Item>();
		tItem.InitView(index, this);

		ChildList.Add(tItem);
	}

	public void OnChildClicked(int childIndex, bool isItemLocked)
	{
		// The click sound also plays when InitView makes the selection itself.
		CT_Event.PlayGameAudio(GameAudioTypes.SFX_BUTTON_01);
		// Written before the refresh because each item compares its own index with this value to
		// decide whether it is selected.
		CT_GameManager.Instance.PlayerProgress.LastCityIndex = childIndex;

		map_detail.SetDetails(CT_GameManager.Instance.GetCurrentMapData);

		UpdateMapList();
	}

	private void InitAnimator(){
		
		if(animatorSeq != null && animatorSeq.IsActive()){
			animatorSeq.Kill();
		}
		animatorSeq = DOTween.Sequence();
	}
	
	public void ShowAllItem(){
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
