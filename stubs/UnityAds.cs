// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements): ready once initialized; it prints
// what it shows, and the viewer watches each rewarded video to the end.
using System;

namespace UnityEngine.Advertisements
{
	public enum ShowResult { Failed, Skipped, Finished }

	public class ShowOptions
	{
		public Action<ShowResult> resultCallback;
	}

	public static class Advertisement
	{
		static bool initialized;

		public static void Initialize(string gameId) { initialized = true; }
		public static bool IsReady() { return initialized; }
		public static bool IsReady(string placementId) { return initialized; }
		public static void Show() { Debug.Log("Unity Ads video shown"); }

		public static void Show(string placementId, ShowOptions options)
		{
			Debug.Log("Unity Ads " + placementId + " shown");
			options.resultCallback(ShowResult.Finished);
		}
	}
}
