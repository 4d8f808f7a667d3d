// Stand-in for the AdMob plug-in (namespace admob): it prints the banners and interstitials it
// shows; the viewer closes each interstitial at once.
using System.Collections.Generic;
using UnityEngine;

namespace admob
{
	public enum AdSize { Banner, SmartBanner }

	public enum AdPosition { TOP_CENTER, BOTTOM_CENTER }

	public static class AdmobEvent
	{
		public const string onAdClosed = "onAdClosed";
	}

	public delegate void AdmobEventHandler(string eventName, string msg);

	public class Admob
	{
		static Admob instance = new Admob();
		bool started;
		bool loaded;
		HashSet<string> banners = new HashSet<string>();
		public event AdmobEventHandler interstitialEventHandler;

		public static Admob Instance() { return instance; }
		public void initAdmob(string bannerId, string interstitialId) { started = true; }

		public void showBannerRelative(AdSize size, AdPosition position, int marginY, string instanceName)
		{
			banners.Add(instanceName);
			Debug.Log("AdMob banner " + instanceName + " shown at " + position);
		}

		public void removeNativeBanner(string instanceName)
		{
			if (banners.Remove(instanceName))
				Debug.Log("AdMob banner " + instanceName + " removed");
		}

		/// <summary>
		/// Here loading finishes at once, and only after initAdmob; the real plug-in fetches the
		/// interstitial over the network and is ready later.
		/// </summary>
		public void loadInterstitial() { loaded = started; }
		public bool isInterstitialReady() { return loaded; }

		public void showInterstitial()
		{
			if (!loaded)
				return;
			loaded = false;
			Debug.Log("AdMob interstitial shown");
			interstitialEventHandler?.Invoke(AdmobEvent.onAdClosed, "");
		}
	}
}
