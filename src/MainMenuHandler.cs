/*
 * Runs the main menu. Start seeds first-run PlayerPrefs values, applies the saved music choice and
 * starts four ad SDKs. Update counts loadtime down, mirrors the Cashh balance, enables the select
 * button only when the balance covers the current garage car's price, tries one interstitial while
 * loading, and hides the loading panel once time runs out. Button handlers swap entries of Panel,
 * cycle _currentID through garage cars 0 to 3, save the chosen car, and set a static level flag
 * before loading the Hillss scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using System;
using UnityEngine.Advertisements;

using Random = UnityEngine.Random;
using admob;
using StartApp;
using Heyzap;


public class MainMenuHandler : MonoBehaviour {

	public GameObject offf;
	public GameObject onn;
	public AudioSource AudSrc;
	/// <summary>
	/// L1 to L6 are static, so they outlive the scene load in the LevelN methods. Each LevelN call
	/// leaves exactly one of them true.
	/// </summary>
	public static bool L1 = false;
	public static bool L2 = false;
	public static bool L3 = false;
	public static bool L4 = false;
	public static bool L5= false;
	public static bool L6 = false;
	/// <summary>
	/// Prices indexed by car ID. For example, Cashh 4000 unlocks ID 1 (3500) but not ID 2 (7000).
	/// ID 3 is compared against requiredCash[0].
	/// </summary>
	int[] requiredCash = {0, 3500, 7000 };
	public Text cash;
	public GameObject[] IMG;
	public GameObject[] Panel;
	public GameObject Canvass;
	public GameObject slectbtn;
	/// <summary>
	/// Current garage car, kept in the range 0 to 3 by the wrap checks in garagePrev and
	/// garageNext.
	/// </summary>
	int  _currentID ;
	public GameObject[] GOList;
	public AudioSource aud;
	bool adBool1 ;
	bool adbool2 ;
	bool adbool3 ;
	/// <summary>
	/// Seconds left on the loading panel. Update subtracts deltaTime, and AdClose sets it to -1 to
	/// end loading at once.
	/// </summary>
	public float loadtime;
	public GameObject LaodingPnl;
	public Animator animm;
	public GameObject TBtn;
	public GameObject[] ratea;
	public GameObject ratePnl;
	void Start () {
		print("Levels are   :"+PlayerPrefs.GetInt("levels"));
		loadtime = 6;
		adBool1 = true;
		adbool2 = true;
		adbool3 = true;
		// GetInt returns 0 for a missing key, so on a fresh install this sets levels to 1 exactly
		// once.
		if (PlayerPrefs.GetInt ("once") == 0) 
		{

			PlayerPrefs.SetInt ("levels", 1);
			PlayerPrefs.SetInt ("once", 1);		
		}
		animm.enabled = false;
		// Same first-run pattern, giving a starting balance of 500 only once.
		if (PlayerPrefs.GetInt ("2nd") == 0) 
		{
			PlayerPrefs.SetInt ("Cashh", 500);
			PlayerPrefs.SetInt ("2nd", 1);	
		}
		// Muzic 0 means music is on (offf shown, AudSrc enabled), and 1 means off. SoundOnBtn and
		// SoundOffBtn write these same values.
		if(PlayerPrefs.GetInt("Muzic")==0){
		
			offf.SetActive(true);
			onn.SetActive(false);
			AudSrc.enabled = true;
		}
		else{
			offf.SetActive(false);
			onn.SetActive(true);
			AudSrc.enabled = false;
		}

		admob.Admob.Instance().initAdmob("ADMOB_BANNER_ID", "ADMOB_INTERSTITIAL_ID");



		// The bottom smart banner is tagged smartbanner, and later handlers remove and re-show it
		// by that tag. The top banner is tagged main.
		admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner,admob.AdPosition.BOTTOM_CENTER, 0, "smartbanner");
		admob.Admob.Instance().showBannerRelative(admob.AdSize.Banner,admob.AdPosition.TOP_CENTER, 0, "main");
		admob.Admob.Instance().loadInterstitial();
		// Closing an AdMob interstitial runs AdClose, which cuts the loading countdown short.
		admob.Admob.Instance().interstitialEventHandler += AdClose;



	
		Advertisement.Initialize("UNITY_ADS_GAME_ID");

		HeyzapAds.Start("HEYZAP_PUBLISHER_ID", HeyzapAds.FLAG_NO_OPTIONS);
		// Preloads a Heyzap interstitial so that a later IsAvailable check can succeed.
		HZInterstitialAd.Fetch();
	

		// Starting Start App

		StartAppWrapper.init();
		StartAppWrapper.loadAd();
	
	}

	/// <summary>
	/// Only the close event acts. Setting loadtime to -1 makes the next Update hide the loading
	/// panel and enable animm, and a fresh interstitial is then requested.
	/// </summary>
	void AdClose(string eventName, string msg)
	{
		if (eventName == AdmobEvent.onAdClosed)
		{
			loadtime = -1;
			admob.Admob.Instance().loadInterstitial();
		}
		
	}
	
	void Update () {
		// Keeps decreasing after the panel is hidden, so the block at the end of Update runs again
		// every frame.
		loadtime -= Time.deltaTime;
		cash.text = PlayerPrefs.GetInt ("Cashh").ToString();


		//   GRAGE CAR LOCKING AND UNLOCKING 

		if(PlayerPrefs.GetInt("Cashh") >= requiredCash[0] && _currentID ==0)
		{
			slectbtn.transform.GetComponent<Button>().interactable = true;
		
		}
		
	  else if(PlayerPrefs.GetInt("Cashh") >= requiredCash[1] && _currentID ==1)
		{
			slectbtn.transform.GetComponent<Button>().interactable = true;
			IMG[0].SetActive(false);
		}
		else if(PlayerPrefs.GetInt("Cashh") >= requiredCash[2] && _currentID ==2)
		{
			slectbtn.transform.GetComponent<Button>().interactable = true;
			IMG[1].SetActive(false);
		} 
		else if(PlayerPrefs.GetInt("Cashh") >= requiredCash[0] && _currentID ==3)
		{
			slectbtn.transform.GetComponent<Button>().interactable = true;

		}


		else
		{
			slectbtn.transform.GetComponent<Button>().interactable = false;
		}

		//   LODING GAME ACCORDIGN TO LOAD TIME
		if (loadtime > 0f && adBool1) {
			if (admob.Admob.Instance().isInterstitialReady()){
				
				admob.Admob.Instance().showInterstitial();
				
				adBool1 = false;
			}
				else if (HZInterstitialAd.IsAvailable()){
					HZInterstitialAd.Show();
				HZInterstitialAd.Fetch();

					adBool1 = false;
				}
				
					else if (Advertisement.IsReady()){
						Advertisement.Show();
						adBool1 = false;
					}
					else{
						
						StartAppWrapper.showAd();
						StartAppWrapper.loadAd();
						
						adBool1 = false;
					}
		}
		// Ends loading by hiding the panel and enabling animm, which Start disabled.
		if (loadtime <= 0)
		{
		
			LaodingPnl.SetActive (false); 
			animm.enabled = true;												
		}
	}
	public void ExitBtn()
	{
		aud.Play ();
		Application.Quit ();  
	}
	public void SettingBtn()
	{
		aud.Play ();
		Panel [0].SetActive (false);
		Panel [1].SetActive (true);
	}
	public void SettingBck()
	{
		aud.Play ();
		Panel [0].SetActive (true);
		Panel [1].SetActive (false);
	}
	public void SoundOnBtn()
	{
		aud.Play ();
		offf.SetActive (true );
		onn.SetActive (false);
		PlayerPrefs.SetInt("Muzic", 0);
		AudSrc.enabled = true;
	}
	public void SoundOffBtn()
	{
		aud.Play ();
		offf.SetActive (false );
		onn.SetActive (true);
		PlayerPrefs.SetInt("Muzic", 1);
		AudSrc.enabled = false;
	}
	public void garagePrev()
	{
		aud.Play ();
		// Decrements and then wraps, so from 0 the value -1 becomes 3.
		_currentID = _currentID - 1;
		if(_currentID >3 ) 
		{ 
			_currentID=0;
		}
		if(_currentID < 0)
		{ 
			_currentID=3;
		}
		// Each ID shows one GOList entry and its own IMG group: 2 to 4 for ID 0, 0 and 5 to 7 for
		// ID 1, 1 and 8 to 10 for ID 2, and none for ID 3. IDs 0 to 2 show slectbtn and TBtn and
		// hide ratea, while ID 3 does the reverse.
		if(_currentID == 0)
		{
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);
			IMG[0].SetActive(false);
			IMG[1].SetActive(false);
			IMG[2].SetActive(true);
			IMG[3].SetActive(true);
			IMG[4].SetActive(true);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);

			GOList[0].SetActive(true);
			GOList[1].SetActive(false);
			GOList[2].SetActive(false);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 1)
		{
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);
			IMG[0].SetActive(true);
			IMG[1].SetActive(false);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(true);
			IMG[6].SetActive(true);
			IMG[7].SetActive(true);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);
			GOList[0].SetActive(false);
			GOList[1].SetActive(true);
			GOList[2].SetActive(false);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 2)
		{
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);
			IMG[0].SetActive(false);
			IMG[1].SetActive(true);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(true);
			IMG[9].SetActive(true);
			IMG[10].SetActive(true);
			GOList[0].SetActive(false);
			GOList[1].SetActive(false);
			GOList[2].SetActive(true);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 3)
		{
			slectbtn.SetActive(false);

			ratea[0].SetActive(true);
			ratea[1].SetActive(true);
			TBtn.SetActive(false);

			IMG[0].SetActive(false);
			IMG[1].SetActive(false);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);
			GOList[0].SetActive(false);
			GOList[1].SetActive(false);
			GOList[2].SetActive(false);
			GOList[3].SetActive(true);
		}
	}
	/// <summary>
	/// Mirrors garagePrev with an increment, so 3 wraps to 0. The per-ID layout must match
	/// garagePrev's.
	/// </summary>
	public void garageNext()
	{
		aud.Play ();
		_currentID = _currentID + 1;
		if(_currentID >3 ) 
		{ 
			_currentID=0; 	
		}
		if(_currentID < 0)
		{ 
			_currentID=3;	
		}
		if(_currentID == 0)
		{	
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);
			IMG[0].SetActive(false);
			IMG[1].SetActive(false);
			IMG[2].SetActive(true);
			IMG[3].SetActive(true);
			IMG[4].SetActive(true);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);
			GOList[0].SetActive(true);
			GOList[1].SetActive(false);
			GOList[2].SetActive(false);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 1)
		{
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);

			IMG[0].SetActive(true);
			IMG[1].SetActive(false);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(true);
			IMG[6].SetActive(true);
			IMG[7].SetActive(true);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);
			GOList[0].SetActive(false);
			GOList[1].SetActive(true);
			GOList[2].SetActive(false);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 2)
		{
			ratea[0].SetActive(false);
			ratea[1].SetActive(false);
			TBtn.SetActive(true);
			IMG[0].SetActive(false);
			IMG[1].SetActive(true);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(true);
			IMG[9].SetActive(true);
			IMG[10].SetActive(true);
			GOList[0].SetActive(false);
			GOList[1].SetActive(false);
			GOList[2].SetActive(true);
			GOList[3].SetActive(false);
			slectbtn.SetActive(true);
		}
		if(_currentID == 3)
		{	

			ratea[0].SetActive(true);
			ratea[1].SetActive(true);
			TBtn.SetActive(false);
			IMG[0].SetActive(false);
			IMG[1].SetActive(false);
			IMG[2].SetActive(false);
			IMG[3].SetActive(false);
			IMG[4].SetActive(false);
			IMG[5].SetActive(false);
			IMG[6].SetActive(false);
			IMG[7].SetActive(false);
			IMG[8].SetActive(false);
			IMG[9].SetActive(false);
			IMG[10].SetActive(false);
			GOList[0].SetActive(false);
			GOList[1].SetActive(false);
			GOList[2].SetActive(false);
			GOList[3].SetActive(true);
			slectbtn.SetActive(false);	
		}
	}
	public void MainManuNext()
	{
		aud.Play ();
		Panel [0].SetActive (false);
		Panel [2].SetActive (true);
		// Removes the bottom banner by its tag while the garage is open. GaragBck shows it again
		// under the same tag.
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	public void GaragBck()
	{
		aud.Play ();
		Panel [0].SetActive (true);
		Panel [2].SetActive (false);
		admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner,admob.AdPosition.BOTTOM_CENTER, 0, "smartbanner");
	}
	
	public void LevelSelBck()
	{
		aud.Play ();
		Panel [2].SetActive (true);
		Panel [3].SetActive (false);
		
	}
	public void Steering()
	{
		aud.Play ();
		RCC_Settings.Instance.useSteeringWheelForSteering = true;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
	}
	public void Controls()
	{
		aud.Play ();
		// Turns off both wheel and accelerometer steering, while Steering turns the wheel on.
		RCC_Settings.Instance.useSteeringWheelForSteering = false;
		RCC_Settings.Instance.useAccelerometerForSteering = false;
	}
	/// <summary>
	/// Saves the chosen car as one-hot car1 to car3 flags, and ID 3 writes none, leaving any
	/// earlier choice. It then opens Panel[3], restarts a 7-second loading panel and tries one
	/// interstitial at once, and Update finishes the countdown.
	/// </summary>
	public void selectBtn()
	{
		aud.Play ();
		if(_currentID == 0)
		{
			PlayerPrefs.SetInt ("car1", 1);
			PlayerPrefs.SetInt ("car2",0);
			PlayerPrefs.SetInt ("car3",0);

		}
		if(_currentID == 1)
		{	
			PlayerPrefs.SetInt ("car1",0);
			PlayerPrefs.SetInt ("car2", 1);
			PlayerPrefs.SetInt ("car3",0);
	
		}
		if(_currentID == 2)
		{
			PlayerPrefs.SetInt ("car1",0);
			PlayerPrefs.SetInt ("car2",0);
			PlayerPrefs.SetInt ("car3", 1);
		}
		print("CAR2 are   :"+PlayerPrefs.GetInt("car2"));
		print("CAR1 are   :"+PlayerPrefs.GetInt("car1"));
		print("CAR3 are   :"+PlayerPrefs.GetInt("car3"));
		print("Levelssssss      "+PlayerPrefs.GetInt("levels"));
		Panel [2].SetActive (false);
		Panel [3].SetActive (true);
		admob.Admob.Instance().showBannerRelative(admob.AdSize.SmartBanner,admob.AdPosition.BOTTOM_CENTER, 0, "smartbanner");
		adBool1 = true;
		loadtime = 7;
		LaodingPnl.SetActive (true);
		if (loadtime > 0f && adBool1) {
			if (admob.Admob.Instance().isInterstitialReady()){
				
				admob.Admob.Instance().showInterstitial();
				
				adBool1 = false;
			}
			else if (HZInterstitialAd.IsAvailable()){
				HZInterstitialAd.Show();
				HZInterstitialAd.Fetch();
				
				adBool1 = false;
			}
			
			else if (Advertisement.IsReady()){
				Advertisement.Show();
				adBool1 = false;
			}
			else{
				
				StartAppWrapper.showAd();
				StartAppWrapper.loadAd();
				
				adBool1 = false;
			}
		}
	}



	public void Level1()
	{
		aud.Play ();
		L1 = true;
		L2 = false;
		L3 = false;
		L4 = false;
		L5 = false;
		L6 = false;
		// Saved levels never drops here: picking level 1 only writes 1 when the stored value is 1
		// or lower.
		if (PlayerPrefs.GetInt ("levels") <= 1) {
			PlayerPrefs.SetInt ("levels", 1);
		}
		SceneManager.LoadScene ("Hillss");
		admob.Admob.Instance().removeNativeBanner("smartbanner");
		
	}
	
	
	
	public void Level2()
	{
		aud.Play ();
		L1 = false;
		L2 = true;
		L3 = false;
		L4 = false;
		L5 = false;
		L6 = false;
		// Raises levels to 2 if it is lower. For example, 1 becomes 2 and 4 stays 4, and
		// LevelSelection then hides that many overlays.
		if (PlayerPrefs.GetInt ("levels") <= 2) {
			PlayerPrefs.SetInt ("levels", 2);
		}
		SceneManager.LoadScene ("Hillss");
		// LoadScene finishes loading on a later frame, so this banner removal still runs in the
		// current one.
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	
	
	
	
	
	
	
	public void Level3()
	{
		aud.Play ();
		L1 = false;
		L2 = false;
		L3 = true;
		L4 = false;
		L5 = false;
		L6 = false;
		if (PlayerPrefs.GetInt ("levels") <= 3) {
			PlayerPrefs.SetInt ("levels", 3);
		}
		SceneManager.LoadScene ("Hillss");
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	
	public void Level4()
	{
		aud.Play ();
		L1 = false;
		L2 = false;
		L3 = false;
		L4 = true;
		L5 = false;
		L6 = false;
		if (PlayerPrefs.GetInt ("levels") <= 4) {
			PlayerPrefs.SetInt ("levels", 4);
		}
		SceneManager.LoadScene ("Hillss");
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	
	public void Level5()
	{
		aud.Play ();
		L1 = false;
		L2 = false;
		L3 = false;
		L4 = false;
		L5 = true;
		L6 = false;
		if (PlayerPrefs.GetInt ("levels") <= 5) {
			PlayerPrefs.SetInt ("levels", 5);
		}
		SceneManager.LoadScene ("Hillss");
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	public void Level6()
	{
		aud.Play ();
		L1 = false;
		L2 = false;
		L3 = false;
		L4 = false;
		L5 = false;
		L6 = true;
		if (PlayerPrefs.GetInt ("levels") <= 6) {
			PlayerPrefs.SetInt ("levels", 6);
		}
		SceneManager.LoadScene ("Hillss");
		admob.Admob.Instance().removeNativeBanner("smartbanner");
	}
	
	public void onrateus()
	{
		aud.Play ();
		// Opens the same store page as the rating buttons.
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
	}
	
	public void onrateus2()
	{
		aud.Play ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
	}
	public void onMoreGame()
	{
		aud.Play ();
		Application.OpenURL ("https://play.google.com/store/apps/developer?id=Sample%20Games&hl=en");	
	}
	
	public void onLinkBtn()
	{
		aud.Play ();
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenmerio.parkingmania.apps");		
	}


    /// <summary>
    /// Unlike FinalTrigger's version, this one also restores Time.timeScale to 1 and shows
    /// Panel[0]. That undoes a near-zero time scale such as the one FinalTrigger sets.
    /// </summary>
    public void LaterBtn()
    {
        Panel[0].SetActive(true);
        Time.timeScale = 1;
        ratePnl.SetActive(false);
    }
    public void OneBtn()
    {
        Panel[0].SetActive(true);
        Time.timeScale = 1;
        ratePnl.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
    }
    public void FourBtn()
    {
        Panel[0].SetActive(true);
        Time.timeScale = 1;
        ratePnl.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
    }
}
