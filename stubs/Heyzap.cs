// Stand-in for the Heyzap SDK: an interstitial is available once started and fetched, until it is
// shown; it prints what it shows.
using UnityEngine;

namespace Heyzap
{
	public static class HeyzapAds
	{
		public const int FLAG_NO_OPTIONS = 0;
		internal static bool started;

		public static void Start(string publisherId, int flags) { started = true; }
	}

	public static class HZInterstitialAd
	{
		static bool fetched;

		public static void Fetch() { fetched = HeyzapAds.started; }
		public static bool IsAvailable() { return fetched; }

		public static void Show()
		{
			if (!fetched)
				return;
			fetched = false;
			Debug.Log("Heyzap interstitial shown");
		}
	}
}
