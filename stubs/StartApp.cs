// Stand-in for the StartApp SDK: an ad is shown once the SDK was started and the ad loaded; it
// prints what it shows.
using UnityEngine;

namespace StartApp
{
	public static class StartAppWrapper
	{
		static bool started;
		static bool loaded;

		public static void init() { started = true; }
		public static void loadAd() { loaded = started; }

		public static void showAd()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("StartApp ad shown");
		}
	}
}
