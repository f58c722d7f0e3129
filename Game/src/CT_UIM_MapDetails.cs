/*
 * Fills the city detail panel for one map: background, name, base income and reputation, the
 * unlock requirement and the chance of each passenger type. The play button appears only when the
 * player's reputation reaches the unlock value. Special passenger rows come from a pool, and new
 * rows are instantiated when the list needs more than the pool has.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class CT_UIM_MapDetails : MonoBehaviour {

	private DH_MapData current_map_data;

	public GameObject ItemDetailPrefab;
	public UI_ScallerRect btn_play;
	
	public Text txtCityName;

	public BG_Mover main_bg;

	public CT_UI_ItemDetail av_income;
	public CT_UI_ItemDetail av_rep;
	public CT_UI_ItemDetail unlock_rep;

	public List<CT_UI_ItemDetail> PopulationList;
	public List<CT_UI_ItemDetail> SpecialPopulation;


	public void SetDetails(DH_MapData map_data){
		main_bg.ChangeBgSprites(map_data.Number);
		current_map_data = map_data;

		txtCityName.text = current_map_data.MapName;

		av_income.SetValue(current_map_data.Base_Cash.ToString());

		av_rep.SetValue(current_map_data.Base_REP.ToString());

		unlock_rep.SetValue (map_data.Unlock_REP.ToString ());

		// Equal reputation counts as unlocked. For example, 100 against 150 shows the requirement
		// and hides play.
		if (CT_GameManager.Instance.PlayerProgress.Player_Reputation >= map_data.Unlock_REP) {
			unlock_rep.gameObject.SetActive(false);
			btn_play.ShowThis();
		} else {		
			unlock_rep.gameObject.SetActive(true);
			btn_play.HideThis();
		}
	
		
		UpdatePopulationValue();

	}

	private void UpdatePopulationValue(){
		// Casts each position to the enum, so it relies on the types numbering 0..n-1 and on
		// PopulationList having one row per type. A chance of 33.4 shows as "33%".
		for(int i = 0; i < System.Enum.GetNames(typeof(PASSENGER_TYPE)).Length; i++) {
			string cat_type_Name = ((PASSENGER_TYPE)i).ToString();
			var chance = current_map_data.GetChanceOf((PASSENGER_TYPE)i);
			string chanceText = chance.ToString("F0") + "%";
			
			PopulationList[i].SetDetail(cat_type_Name, chanceText);
		}
	}
	
	/// <summary>
	/// Hides every pooled row first, so rows past the current map's list stay hidden. Created rows
	/// join the pool for reuse.
	/// </summary>
	public void GenerateSpecialPassenger(){
		for(int i=0; i<SpecialPopulation.Count; i++){
			SpecialPopulation[i].gameObject.SetActive(false);
		}
		for (int i = 0; i < current_map_data.GetSpecialPassangerList.Length; i++) {
			if(i >= SpecialPopulation.Count)
			{
				Create_SpecialPassangerItem(i, current_map_data.GetSpecialPassangerList[i]);
			}
			else
			{
				Update_SpecialPassangerItem(i, current_map_data.GetSpecialPassangerList[i]);
			}
		}
	}

	private void Update_SpecialPassangerItem(int index, string value){
		SpecialPopulation[index].gameObject.SetActive(true);
		SpecialPopulation[index].SetDetail("PSG_"+ index.ToString("000"),value);
	}
	
	private void Create_SpecialPassangerItem(int index, string value){
		GameObject itemObj = Instantiate(ItemDetailPrefab, transform.position, Quaternion.identity);
		itemObj.transform.SetParent(transform);
		
		// Rows are 20 tall and 22 apart, leaving a 2-unit gap; row 3 sits at y = -66.
		float y = index * 22f;
		Vector3 pos = new Vector3(0,-y,0);
		
		itemObj.GetComponent<RectTransform>().anchoredPosition = pos;
		itemObj.GetComponent<RectTransform>().sizeDelta = new Vector2(0,20f);
		itemObj.transform.localScale = Vector3.one;
		itemObj.transform.localRotation = Quaternion.identity;
		itemObj.name = "PSG_"+ index.ToString("000");
		
		CT_UI_ItemDetail tItem = itemObj.GetComponent<CT_UI_ItemDetail>();
		tItem.SetDetail("PSG_"+ index.ToString("000"), value);
		
		SpecialPopulation.Add(tItem);
	}
	
}
