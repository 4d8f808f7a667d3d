/*
 * Shows a rewarded video on request and, when it is watched to the end, adds 100 to the saved cash
 * that PlayerIns displays.
 */
using UnityEngine;
using GoogleMobileAds.Api;
using UnityEngine.Advertisements;

public class RewardBaseVideo : MonoBehaviour
{

	RewardBasedVideoAd rewardBasedVideoAd;

	void Start()
	{
		Advertisement.Initialize ("YOUR_UNITY_ADS_GAME_ID");

	}
	void Update()
	{

	}

	/// <summary>
	/// The value is saved before the readiness check, so it is stored even when no video plays and
	/// the callback never runs.
	/// </summary>
	public void watch_video(int value)
	{
		PlayerPrefs.SetInt ("Video_Options", value); // for future value checks;
		if (Advertisement.IsReady ("rewardedVideo"))
		{
			var options = new ShowOptions { resultCallback = HandleShowResult };
			Advertisement.Show ("rewardedVideo", options);
		}
	}

	private void HandleShowResult(ShowResult result)
	{
		switch (result)
		{
		case ShowResult.Finished:
			print ("add shown");
			Debug.Log("The ad was successfully shown.");
			PlayerPrefs.SetInt("Cashh",PlayerPrefs.GetInt("Cashh")+100);
			break;
		case ShowResult.Skipped:
			Debug.Log("The ad was skipped before reaching the end.");
			break;
		case ShowResult.Failed:
			Debug.LogError("The ad failed to be shown.");
			break;
		}
	}
}
