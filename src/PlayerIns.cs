/*
 * Runs one race: at start it reads the level chosen in the menu and the owned car, turns on that
 * level's object and spawns the player and two rival cars. Each frame it counts the level's time
 * limit down, shows it with the saved cash, and freezes play when time runs out. Pausing, time-out
 * and the final trigger's flag all lower Time.timeScale, while Update puts it back to 1 whenever
 * chk is false. Interstitials are requested once at scene start and after each pause, and again at
 * time-out.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using StartApp;
using Heyzap;
using UnityEngine.Advertisements;
using admob;

public class PlayerIns : MonoBehaviour {
	public AudioSource AudSrc;
	public GameObject GamePlayPnl;
	/// <summary>
	/// Spawn points, three per level: for level n the player uses index 3(n-1) and the rivals the
	/// next two, so level 4 uses 9, 10 and 11.
	/// </summary>
	public Transform[] transformm;
	public GameObject[] Player;
	public GameObject[] AICar;
	public Text time;
	int intTimer;
	public GameObject LevelFail;

	public GameObject PausePnl , TimeOver;
	public Text[] namee;
	/// <summary>
	/// Six level roots; Start turns on the chosen one and turns off the other five.
	/// </summary>
	public GameObject[] Levels;
	public GameObject RccCanv;
	/// <summary>
	/// Seconds left; the default of 15 only stays when no level flag is set.
	/// </summary>
	public float timer = 15;

	/// <summary>
	/// Set in Awake, so other scripts can reach this object by the time their Start runs.
	/// </summary>
	public static PlayerIns Instance
	{
		get;
		set;
	}

	void Awake()
	{
		Instance = this;
	}


	/// <summary>
	/// adBool1 asks Update for one interstitial from the first ready provider; adBool2 asks for a
	/// Heyzap one and stays set until one is available.
	/// </summary>
	public bool adBool1 ,adBool2;
	bool chk;//bool for stop the time if menu is active
	public AudioSource aud;
	public Text cash;// canvas text for cash
	public GameObject ratePnl;//rate us panel object
	bool once = true;

	// Use this for initialization
	void Start () {
		adBool1 = true;
		adBool2 = false;
		print ("value of bool L1  :" +MainMenuHandler.L1);
		print ("Levels are   :" +PlayerPrefs.GetInt ("levels"));
		print ("CAR2 are   :" +PlayerPrefs.GetInt ("car2"));
		print ("CAR1 are   :" +PlayerPrefs.GetInt ("car1"));
		print ("CAR3 are   :" +PlayerPrefs.GetInt ("car3"));
		chk = false;
		// Each flag is tested on its own, so if several were set the last matching block would
		// decide the timer and active level.
		if (MainMenuHandler.L1) {
			print ("m here:");
			timer = 38;
			Levels [0].SetActive (true);
			Levels [1].SetActive (false);
			Levels [2].SetActive (false);
			Levels [3].SetActive (false);
			Levels [4].SetActive (false);
			Levels [5].SetActive (false);
			// Any car whose saved flag is 1 is spawned at the level's player point.
			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [0].position, transformm [0].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [0].position, transformm [0].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [0].position, transformm [0].rotation);
			}



			// Only level 1 puts the first rival at the later index; the other levels give it the
			// point right after the player's.
			Instantiate (AICar [0], transformm [2].position, transformm [2].rotation);
			Instantiate (AICar [1], transformm [1].position, transformm [1].rotation);
		}
		if (MainMenuHandler.L2) {
			timer = 45;
			Levels [0].SetActive (false);
			Levels [1].SetActive (true);
			Levels [2].SetActive (false);
			Levels [3].SetActive (false);
			Levels [4].SetActive (false);
			Levels [5].SetActive (false);

			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [3].position, transformm [3].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [3].position, transformm [3].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [3].position, transformm [3].rotation);
			}



			Instantiate (AICar [0], transformm [4].position, transformm [4].rotation);
			Instantiate (AICar [1], transformm [5].position, transformm [5].rotation);
		}
		if (MainMenuHandler.L3) {
			print ("m not here:");
			timer = 50;
			Levels [0].SetActive (false);
			Levels [1].SetActive (false);
			Levels [2].SetActive (true);
			Levels [3].SetActive (false);
			Levels [4].SetActive (false);
			Levels [5].SetActive (false);

			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [6].position, transformm [6].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [6].position, transformm [6].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [6].position, transformm [6].rotation);
			}



			Instantiate (AICar [0], transformm [7].position, transformm [7].rotation);
			Instantiate (AICar [1], transformm [8].position, transformm [8].rotation);
		}
		if (MainMenuHandler.L4) {
			timer = 43;
			Levels [0].SetActive (false);
			Levels [1].SetActive (false);
			Levels [2].SetActive (false);
			Levels [3].SetActive (true);
			Levels [4].SetActive (false);
			Levels [5].SetActive (false);

			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [9].position, transformm [9].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [9].position, transformm [9].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [9].position, transformm [9].rotation);
			}



			Instantiate (AICar [0], transformm [10].position, transformm [10].rotation);
			Instantiate (AICar [1], transformm [11].position, transformm [11].rotation);
		}
		if (MainMenuHandler.L5) {
			timer = 70;
			Levels [0].SetActive (false);
			Levels [1].SetActive (false);
			Levels [2].SetActive (false);
			Levels [3].SetActive (false);
			Levels [4].SetActive (true);
			Levels [5].SetActive (false);

			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [12].position, transformm [12].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [12].position, transformm [12].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [12].position, transformm [12].rotation);
			}



			Instantiate (AICar [0], transformm [13].position, transformm [13].rotation);
			Instantiate (AICar [1], transformm [14].position, transformm [14].rotation);

		}
		if (MainMenuHandler.L6) {
			timer = 70;
			Levels [0].SetActive (false);
			Levels [1].SetActive (false);
			Levels [2].SetActive (false);
			Levels [3].SetActive (false);
			Levels [4].SetActive (false);
			Levels [5].SetActive (true);

			if (PlayerPrefs.GetInt ("car1") == 1) {
				Instantiate (Player [0], transformm [15].position, transformm [15].rotation);
			}
			if (PlayerPrefs.GetInt ("car2") == 1) {
				Instantiate (Player [1], transformm [15].position, transformm [15].rotation);
			}
			if (PlayerPrefs.GetInt ("car3") == 1) {
				Instantiate (Player [2], transformm [15].position, transformm [15].rotation);
			}

			Instantiate (AICar [0], transformm [16].position, transformm [16].rotation);
			Instantiate (AICar [1], transformm [17].position, transformm [17].rotation);
		}

	}

	// Update is called once per frame
	void Update () {
		// Time.deltaTime is scaled, so the countdown stops at timeScale 0 and nearly stops under
		// the tiny scale used while chk is set.
		timer -= Time.deltaTime;
		intTimer = (int)timer;
		time.text = intTimer.ToString ();
		cash.text = PlayerPrefs.GetInt ("Cashh").ToString ();//cash dispalyed
		// This runs every frame, so PauseBtn's 0 becomes this tiny value on the next frame.
		if (chk) {
			Time.timeScale = 0.00000000001f;
		} else {
			Time.timeScale = 1;
		}
		// The cast truncates, so with timer 38 the label reads 0 once less than 1 second is left,
		// about 37 seconds in; once keeps this block from running again.
		if (intTimer <= 0 && once) {
			adBool2=true;
			TimeOver.SetActive(true);
			RccCanv.SetActive(false);
			GamePlayPnl.SetActive(false);
			chk = true;
			once =false;
		}

		// A Muzic value of 0, which is also what GetInt returns for an unsaved key, leaves music
		// on.
		if (PlayerPrefs.GetInt ("Muzic") == 0) {
			AudSrc.enabled=true;
		}
		else
		{
			AudSrc.enabled=false;
		}

		// Checked after the chk branch, so the final trigger's full stop wins for this frame.
		if(FinalTrigger.timeTrue)
		{
			Time.timeScale=0;
		}
		// Providers are tried in a fixed order and only the first ready one is shown; the last
		// branch has no readiness check, so adBool1 is cleared after one pass.
		if (adBool1) {
			if (admob.Admob.Instance ().isInterstitialReady()) {
				admob.Admob.Instance ().showInterstitial ();
				adBool1 = false;
			}
			else if (HZInterstitialAd.IsAvailable ()) {
				//ADmob has no ads to show, now show an ad from the Heyzap waterfall
				HZInterstitialAd.Show ();
				HZInterstitialAd.Fetch();
				adBool1 = false;
			}
			else if (Advertisement.IsReady ()) {
				//HeyZap has no ads to show, now show an ad from the Unity Ads waterfall
				Advertisement.Show ();
				adBool1= false;
			}
			else {
				//Unity Ads has no ads to show, now show an ad from the StartApp waterfall
				
				StartAppWrapper.showAd ();
				StartAppWrapper.loadAd();
				adBool1 = false;
			}
		}
		// Unlike adBool1, this retries every frame until Heyzap has an ad.
		if(adBool2){
			if(HZInterstitialAd.IsAvailable ()){
				HZInterstitialAd.Show ();
				HZInterstitialAd.Fetch();
				adBool2=false;
			}
		}
	}
	/// <summary>
	/// With L3 chosen, IndexOf gives 2, so a saved levels value of 3 becomes 4; with no flag set,
	/// IndexOf returns -1 and the test compares with 0.
	/// </summary>
	public void Nextbtn()
	{
		aud.Play ();
		// Unlocks the next level by adding 1 to the saved "levels" count before going back to the
		// menu, only when the level just played is the last one reached; a replay unlocks nothing.
		if (PlayerPrefs.GetInt ("levels") == System.Array.IndexOf (new [] {MainMenuHandler.L1, MainMenuHandler.L2, MainMenuHandler.L3, MainMenuHandler.L4, MainMenuHandler.L5, MainMenuHandler.L6}, true) + 1) {
			PlayerPrefs.SetInt ("levels", PlayerPrefs.GetInt ("levels") + 1);
		}
		SceneManager.LoadScene ("MainMenu");
		// Time.timeScale and the static flag outlive the scene, so resetting them here carries
		// into the menu.
		Time.timeScale=1;
		FinalTrigger.timeTrue = false;
		
	}
	public void RestartBtn()
	{
		aud.Play ();
		Time.timeScale=1;
		RccCanv.SetActive (true);
		FinalTrigger.timeTrue = false;
		// Reloading rebuilds the scene, so a new PlayerIns runs Start again with a fresh timer.
		SceneManager.LoadScene (SceneManager.GetActiveScene ().name);
		adBool1 = true;
		chk = false;
	}
	
	public void MainMenuBtn()
	{
		aud.Play();
		FinalTrigger.timeTrue = false;
		Time.timeScale=1;
		SceneManager.LoadScene ("MainMenu");
		adBool1 = true;
		chk = false;
	}
	
	/// <summary>
	/// Clearing chk is what keeps timeScale at 1, because Update would otherwise slow it again
	/// every frame.
	/// </summary>
	public void ResumeBtn()
	{
		aud.Play ();
		Time.timeScale=1;
		RccCanv.SetActive (true);
		PausePnl.SetActive (false);
		GamePlayPnl.SetActive (true);
		Time.timeScale = 1;
		chk = false;
	}

	/// <summary>
	/// Sets chk so Update holds the game nearly frozen, and sets adBool1 so an interstitial is
	/// requested on the next frame.
	/// </summary>
	public void PauseBtn()
	{
		aud.Play ();
		Time.timeScale=0;
		RccCanv.SetActive (false);
		PausePnl.SetActive (true);
		GamePlayPnl.SetActive (false);
		chk = true;
		adBool1 = true;

	}
	
	public void LaterBtn()
	{
		Time.timeScale=1;
		ratePnl.SetActive(false);
	}
	//Rate Us open play store link
	public void OneBtn()
	{
		Time.timeScale=1;
		ratePnl.SetActive(false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
	}
	public void FourBtn()
	{
		Time.timeScale=1;
		ratePnl.SetActive(false);
		Application.OpenURL ("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
	}
}
