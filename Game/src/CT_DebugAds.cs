/*
 * Debug buttons that trigger a rewarded video ad and an interstitial ad, and report each outcome
 * twice: as a line in the on-screen debug log and as an OK dialog. When either ad closes, that ad
 * type is cached again so the next test has one to show.
 */
using UnityEngine;
using UnityEngine.UI;
using Fentaza.Ads;

public class CT_DebugAds : MonoBehaviour {

	public Button btnDebugVideo;
	public Button btnDebugInterstitial;

	void Start () {
		btnDebugVideo.onClick.AddListener (TestVideo);
		btnDebugInterstitial.onClick.AddListener (TestInterstitial);
	}

	void TestVideo(){
		CT_Event.ShowVideoAds (VideoCallback, OnCLose);
	}

	void VideoCallback(ADS_RESULT result){
		switch (result) {
		case ADS_RESULT.VIDEO_NOT_READY:
			CT_Event.DebugOnGameView ("VIDEO_NOT_READY");
			CT_UIM_PopWindow.Instance.Show_Ok_Dialog ("VIDEO_NOT_READY");
			break;
		case ADS_RESULT.VIDEO_FAILED:
			CT_Event.DebugOnGameView ("VIDEO_FAILED");
			CT_UIM_PopWindow.Instance.Show_Ok_Dialog ("VIDEO_FAILED");
			break;
		case ADS_RESULT.VIDEO_SUCCESS:
			CT_Event.DebugOnGameView ("VIDEO_SUCCESS");
			CT_UIM_PopWindow.Instance.Show_Ok_Dialog ("VIDEO_SUCCESS");
				break;
		default:
			break;
		}
	}

	void OnCLose(){
		CT_Event.DebugOnGameView ("ON_VIDEO_CLOSED");
		CT_UIM_PopWindow.Instance.Show_Ok_Dialog ("ON_VIDEO_CLOSED");
		TTAds.RewardedVideo.Cache ();
	}

	void TestInterstitial(){
		// Only the close callback is passed and the other two slots are null, so closing is the
		// only thing this button reports.
		TTAds.Interstitial.Show (null, OnAdsClosed, null);
	}

	void OnAdsClosed(){
		TTAds.Interstitial.Cache ();
		CT_Event.DebugOnGameView ("ON_INTERSTITIAL_CLOSED");
		CT_UIM_PopWindow.Instance.Show_Ok_Dialog ("ON_INTERSTITIAL_CLOSED");
	}
}
