/*
 * One city entry in the map list. InitView binds it to a city by index and to the list that owns
 * it. UpdateView shows the selected marker for the saved city and the lock marker for the others.
 * A click reports the index and lock flag to the list.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class CT_UIM_MapSelection_Item : MonoBehaviour {

	private CT_UIM_MapSelection parent;
	
	private DH_MapData MapData;
	public int mapIndex;
	public UI_Showing_Card item_animator;
	
	public Button btnMap;
	public Text txtMapName;

	private bool isLocked;
	
	public Image img_available;
	public Image img_selected;
	public Image img_locked;
	
	public void InitView(int index, CT_UIM_MapSelection par){
		mapIndex = index;
		parent = par;
		
		MapData = CT_GameManager.Instance.Map_Database.CityData[index];
		
		btnMap.onClick.AddListener(()=>OnItemClicked());


		UpdateView();
	}

	public void UpdateView(){
		
		txtMapName.text = MapData.MapName;
		
		bool isAbleToPlay =  ( CT_GameManager.Instance.PlayerProgress.Player_Reputation >= MapData.Unlock_REP);
		
		// The selected item skips SetAsLocked, so its lock image keeps its previous state.
		if(mapIndex ==  CT_GameManager.Instance.PlayerProgress.LastCityIndex){
			SetAsSelected(true);
		}
		else
		{
			SetAsSelected(false);
			SetAsLocked(!isAbleToPlay);
		}
		
	}

	public void ShowItem(){
		item_animator.ShowThis();
	}
	
	public void HideItem(){
		item_animator.HideThis();
	}

	private void OnItemClicked(){

		parent.OnChildClicked(mapIndex, isLocked);
	}
	
	public void SetAsSelected(bool val){
		if(val){
			img_selected.gameObject.SetActive(true);
		}
		else{
			img_selected.gameObject.SetActive(false);
		}
		
		// Runs whatever val is. Because every refresh calls this, any city still marked UNLOCKED
		// becomes CLAIMED whether or not it is selected.
		if( CT_GameManager.Instance.Map_Database.CityData[mapIndex].Unlock_Status == UNLOCK_STATUS.UNLOCKED){
			CT_GameManager.Instance.Map_Database.SetMapStatus(mapIndex, UNLOCK_STATUS.CLAIMED);
		}
	}
	
	public void SetAsLocked(bool val){
		isLocked = val;
		if(isLocked){
			img_locked.gameObject.SetActive(true);
			
		}
		else{
			img_locked.gameObject.SetActive(false);
		}
	}
}
