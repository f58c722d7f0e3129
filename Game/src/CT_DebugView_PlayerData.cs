/*
 * Debug cheats for player data. Each CT_InputValue row gets a label, a default amount and a
 * callback that passes the typed integer to CT_GameManager, which grants cash, gold, reputation, a
 * car by ID, an achievement step or a collection. Two buttons unlock all cars or all achievements.
 * Each action plays the button sound after the game manager call.
 */
using UnityEngine;
using UnityEngine.UI;

public class CT_DebugView_PlayerData : MonoBehaviour {

	public CT_InputValue input_cash;
	public CT_InputValue input_gold;
	public CT_InputValue input_rep;
	public CT_InputValue input_car;
	public CT_InputValue input_achievement;
	public CT_InputValue input_collections;
	public Button btnUnlockCar;
	public Button btnUnlockAchievemetn;

	void Start () {
		input_cash.InitDebugValue ("Add Cash", 1000, OnAddCash);
		input_gold.InitDebugValue ("Add Gold", 100, OnAddGold);
		input_rep.InitDebugValue ("Add Reputation", 1000, OnAddRep);
		// Defaults of 0 make the car, achievement and collection rows start at the first ID or
		// index.
		input_car.InitDebugValue ("Unlock Car ID", 0, OnAddCar);
		input_achievement.InitDebugValue ("Add Achievements Value On Index ", 0, OnAddAchievement);
		input_collections.InitDebugValue ("Add Collections Value On Index ", 0, OnAddCollection);
		btnUnlockCar.onClick.AddListener (UnlockAllCar);
		btnUnlockAchievemetn.onClick.AddListener (UnlockAllAchievement);
	}

	void PlayBtnSound(){
		CT_Event.PlayGameAudio (GameAudioTypes.SFX_BUTTON_01);
	}

	void UnlockAllCar(){
		CT_GameManager.Instance.DebugUnlockAllCar ();
		PlayBtnSound ();
	}

	void UnlockAllAchievement(){
		CT_GameManager.Instance.DebugUnlockAllAhievement ();
		PlayBtnSound ();
	}

	void OnAddCash(int value){
		CT_GameManager.Instance.GiveCash (value);
		PlayBtnSound ();
	}

	void OnAddGold(int value){
		CT_GameManager.Instance.GiveGold (value);
		PlayBtnSound ();
	}

	void OnAddRep(int value){
		CT_GameManager.Instance.GiveReputation (value);
		PlayBtnSound ();
	}

	void OnAddCar(int value){
		CT_GameManager.Instance.GiveCar (value);
		PlayBtnSound ();
	}

	void OnAddAchievement(int value){
		// The typed number is cast to ACHIEVEMENT_LIST as an index, and that achievement gets 1
		// added.
		CT_GameManager.Instance.AddAchievement ((ACHIEVEMENT_LIST)value, 1);
		PlayBtnSound ();
	}

	void OnAddCollection(int value){
		CT_GameManager.Instance.PlayerProgress.AddCollections (value);
		PlayBtnSound ();
	}

}
