/*
 * Sets the main menu's badges. On enable every badge is cleared, then the map, achievement, daily
 * and car-shop badges are set from game progress. They are checked again on each game notification
 * event, and the daily badge also on view state changes. Only the reset touches the IAP badge.
 */
using UnityEngine;
using KadoSaku.Api;

public class CT_UIM_MenuNotification : MonoBehaviour {

	public GameObject notif_kadosaku;
	public GameObject notif_carshop;
	public GameObject notif_iap;
	public GameObject notif_achievement;
	public GameObject notif_map;

	void OnEnable(){
		KS.onViewStateChangedEvent += KS_onViewStateChangedEvent;

		CT_Event.CheckGameNotifE += CheckProgressNotifications;
		ResetProgressNotification ();
		CheckProgressNotifications ();
	}

	void OnDisable(){
		KS.onViewStateChangedEvent -= KS_onViewStateChangedEvent;

		CT_Event.CheckGameNotifE -= CheckProgressNotifications;
	}

	void KS_onViewStateChangedEvent (bool isViewShown)
	{
		// The view state argument is ignored; the badge depends only on the new-day flag.
		notif_kadosaku.SetActive (CT_GameManager.Instance.IsNewDay);
	}

	private void ResetProgressNotification(){
		notif_kadosaku.SetActive(false);
		notif_carshop.SetActive(false);
		notif_iap.SetActive(false);
		notif_achievement.SetActive(false);
		notif_map.SetActive(false);
	}

	private void CheckProgressNotifications(){
		notif_map.SetActive(CT_GameManager.Instance.Map_Database.IsHaveNewUnlockedCity);
		notif_achievement.SetActive(CT_GameManager.Instance.PlayerProgress.IsHaveUnlockedAchievement);
		notif_kadosaku.SetActive(CT_GameManager.Instance.IsNewDay);
		notif_carshop.SetActive(CT_GameManager.Instance.PlayerProgress.isHaveNewCars);
	}
}
