// Stand-in for the Fentaza ads SDK (Fentaza.Ads.TTAds): rewarded videos and interstitials.
// No network: Cache loads an ad at once. A cached ad "plays" at once when shown and calls back
// (rewarded video: onRewarded then onClosed; interstitial: onShown then onClosed) and is used up;
// an ad that was not cached is not ready: Show calls onFailed and nothing else.
using System;

namespace Fentaza.Ads
{
	public static class TTAds
	{
		private static bool rewardedVideoCached;
		private static bool interstitialCached;

		static TTAds()
		{
			UnityEngine.EnginePlayer.Resetting += ClearCache;
		}

		/// <summary>A platform start (or a program restart) begins with no ad loaded.</summary>
		internal static void ClearCache()
		{
			rewardedVideoCached = false;
			interstitialCached = false;
		}

		public static class RewardedVideo
		{
			public static bool IsRewardedVideoReady { get { return rewardedVideoCached; } }

			public static void Cache(Action onCached = null)
			{
				rewardedVideoCached = true;
				Console.WriteLine("[TTAds] rewarded video cached");
				if (onCached != null)
					onCached();
			}

			/// <summary>
			/// Plays a cached video to its end: onRewarded (watched), then onClosed. Not cached:
			/// onFailed only.
			/// </summary>
			public static void Show(Action onRewarded, Action onClosed, Action onFailed)
			{
				if (!rewardedVideoCached)
				{
					Console.WriteLine("[TTAds] rewarded video not ready");
					if (onFailed != null)
						onFailed();
					return;
				}
				rewardedVideoCached = false;
				Console.WriteLine("[TTAds] rewarded video played");
				if (onRewarded != null)
					onRewarded();
				if (onClosed != null)
					onClosed();
			}
		}

		public static class Interstitial
		{
			public static void Cache(Action onCached = null)
			{
				interstitialCached = true;
				Console.WriteLine("[TTAds] interstitial cached");
				if (onCached != null)
					onCached();
			}

			/// <summary>
			/// Shows a cached interstitial: onShown, then onClosed. Not cached: onFailed only.
			/// </summary>
			public static void Show(Action onShown, Action onClosed, Action onFailed = null)
			{
				if (!interstitialCached)
				{
					Console.WriteLine("[TTAds] interstitial not ready");
					if (onFailed != null)
						onFailed();
					return;
				}
				interstitialCached = false;
				Console.WriteLine("[TTAds] interstitial shown");
				if (onShown != null)
					onShown();
				if (onClosed != null)
					onClosed();
			}
		}
	}
}
