// Stand-in for the Fentaza platform core SDK (Fentaza.Core.TTCore): starting the platform.
// Init starts the rewards platform (KadoSaku.Api.KS: init complete, signed out), clears the ad
// cache of the previous run, calls back with success and then answers the platform's auto-login.
using System;

namespace Fentaza.Core
{
	public static class TTCore
	{
		public static void Init(Action<bool, Exception> callback)
		{
			Console.WriteLine("[TTCore] init");
			Fentaza.Ads.TTAds.ClearCache();
			if (callback != null)
				callback(true, null);
			KadoSaku.Api.KS.CompleteInit();
		}
	}
}
