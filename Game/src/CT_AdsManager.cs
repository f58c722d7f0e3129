using UnityEngine;
using Fentaza.Ads;

/// <summary>
/// Shows the rewarded video asked for with CT_Event.ShowVideoAds. The callback hears
/// VIDEO_NOT_READY when none is cached, VIDEO_FAILED when it does not play and VIDEO_SUCCESS when
/// it was watched; onClosed runs when a video that played is closed.
/// </summary>
public class CT_AdsManager : MonoBehaviour {

	void OnEnable () {
		CT_Event.OnVideoAdsE += OnVideoAds;
	}

	void OnDisable () {
		CT_Event.OnVideoAdsE -= OnVideoAds;
	}

	void OnVideoAds (System.Action<ADS_RESULT> callback, System.Action onClosed)
	{
		if (!TTAds.RewardedVideo.IsRewardedVideoReady) {
			callback (ADS_RESULT.VIDEO_NOT_READY);
			return;
		}

		TTAds.RewardedVideo.Show (
			() => callback (ADS_RESULT.VIDEO_SUCCESS),
			onClosed,
			() => callback (ADS_RESULT.VIDEO_FAILED));
	}
}
