/*
 * A finish-line trigger records the order in which two AI cars and the player cross it. Each
 * arrival writes a name into the next carName slot, and an arriving AI car is stopped. If the
 * player is the first arrival, 1000 is added to the saved Cashh balance, time is nearly frozen,
 * the HUD gives way to the complete and rate panels, and one interstitial is tried. After any
 * trigger entry that leaves count at 2 or 3, the fail panel is shown, carName[0..2] is copied into
 * namee[3..5], and one interstitial is tried.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;

public class FinalTrigger : MonoBehaviour {

	public GameObject CompletePnl;
	public GameObject levelFail;
	public GameObject PausePnl;
	/// <summary>
	/// Finishing order. Each arrival writes to index count before incrementing it, so three
	/// arrivals need at least three entries.
	/// </summary>
	public Text[] carName ;
	/// <summary>
	/// Number of tagged arrivals so far. It is both the next free carName index and the value that
	/// picks which result branch runs.
	/// </summary>
	int count;
	/// <summary>
	/// Read index into carName while filling namee[3..5]. It starts at 0 as a field default.
	/// </summary>
	int countt;
	/// <summary>
	/// Static, so other scripts can read it without a reference. This file only ever sets it to
	/// true.
	/// </summary>
	public static  bool timeTrue=false;
	public GameObject Car10;
	public GameObject Car60;
	/// <summary>
	/// Slots 0 to 2 are filled for the complete panel, and slots 3 to 5 for the fail panel.
	/// </summary>
	public Text[] namee;
	private float tim;
	/// <summary>
	/// Set true just before each ad attempt and cleared by whichever provider branch runs, so each
	/// result shows at most one ad.
	/// </summary>
	bool adBool1 ;
	public GameObject RccCanv;
	public GameObject ratePnl;
	public GameObject gamePlayPnl;

	void Start()
	{
		// tim is set here but never read.
		tim = 20f;
	}

	void Update()
    {   
	
    }

    public void LaterBtn()
    {
        ratePnl.SetActive(false);
    }
    /// <summary>
    /// OneBtn and FourBtn both close the rate panel and open the same store page. LaterBtn only
    /// closes it.
    /// </summary>
    public void OneBtn()
    {
        ratePnl.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
    }
    public void FourBtn()
    {
        ratePnl.SetActive(false);
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.zenmerio.mountainlambo.race.apps");
    }

    void OnTriggerEnter(Collider other)
	{
		// A tag check runs for each arrival. For example, an AI car and then the player leaves
		// carName[0] holding the AI name, carName[1] holding "You", and count at 2.
		if (other.gameObject.tag == "AICar")
		{
			carName[count].text = "Alex";
			count++;
			// Zeroes the speed field on that AI car's RCC controller so it halts at the line.
			Car10.transform.GetComponent<RCC_CarControllerV3>().speed=0;
		}
		if(other.gameObject.tag == "AICar2")
		{
			carName[count].text = "Steve";
			count++;
			Car60.transform.GetComponent<RCC_CarControllerV3>().speed=0;
		}
		if(other.gameObject.tag == "Player")
		{
			carName[count].text = "You";
			count++;
			print("hjjhjkhkhfkjhaf");
			// Only a first-place finish, where count is 1 after the increment, takes the win path.
			if(count==1){
				timeTrue=true;
				PausePnl.SetActive(false);
				print("Count:"+count);
				// A tiny but nonzero scale nearly freezes physics and Time.deltaTime while the
				// result panel is up.
				Time.timeScale=0.00000000001f;
				// Adds to the balance that MainMenuHandler displays and spends through the same
				// Cashh key.
				PlayerPrefs.SetInt("Cashh", PlayerPrefs.GetInt("Cashh")+1000);
				RccCanv.SetActive(false);
				CompletePnl.SetActive(true);
				gamePlayPnl.SetActive(false);
				// The complete panel lists the player first, from carName[0].
				namee[0].text = carName[0].text;
				namee[1].text = "Steve";
				namee[2].text = "Alex";
				adBool1 = true;
				ratePnl.SetActive(true);
				// Tries Heyzap, then AdMob, then Unity Ads, each only if it reports ready.
				// StartApp is shown without a check as the last fallback.
				if (adBool1)
				{
					if (Heyzap.HZInterstitialAd.IsAvailable()){
						Heyzap.HZInterstitialAd.Show();
						// Fetching right after Show requests the next Heyzap interstitial.
						Heyzap.HZInterstitialAd.Fetch();

						adBool1 = false;
					}
					else if (admob.Admob.Instance().isInterstitialReady()){

						admob.Admob.Instance().showInterstitial();
				
						adBool1 = false;
					}

					else if (Advertisement.IsReady()){
						Advertisement.Show();
				
						adBool1 = false;
					}
					else{

						StartApp.StartAppWrapper.showAd();
						StartApp.StartAppWrapper.loadAd();

						adBool1 = false;
					}
				}
			}


		}
		// This check runs on every trigger entry, not only tagged ones. A count of 2 means two
		// tagged arrivals in any order.
		if(count==2){
			print("Count:"+count);
			Time.timeScale=0.00000000001f;
			RccCanv.SetActive(false);
			levelFail.SetActive(true);
			PausePnl.SetActive(false);
			// Reads carName[0..2] through countt.
			for(int i=3;i<6;i++){
				namee[i].text = carName[countt].text;
				countt++;
			}
			adBool1 = true;
			if (adBool1)
			{
				if (Heyzap.HZInterstitialAd.IsAvailable()){
					Heyzap.HZInterstitialAd.Show();
					Heyzap.HZInterstitialAd.Fetch();

					adBool1 = false;
				}
				else if (admob.Admob.Instance().isInterstitialReady()){

					admob.Admob.Instance().showInterstitial();
					
					adBool1 = false;
				}
				
				else if (Advertisement.IsReady()){
					Advertisement.Show();
					
					adBool1 = false;
				}
				else{
					
					StartApp.StartAppWrapper.showAd();
					StartApp.StartAppWrapper.loadAd();
					
					adBool1 = false;
				}
			}

		}
		// A third arrival shows the fail panel again, reading the three names from carName[0].
		if(count==3){
			print("Count:"+count);
			Time.timeScale=0.00000000001f;
			RccCanv.SetActive(false);
			levelFail.SetActive(true);
			PausePnl.SetActive(false);
			// The count 2 pass leaves countt at 3, so it must be reset or the loop would read past
			// carName[2].
			countt = 0;
			for(int i=3;i<6;i++){
				namee[i].text = carName[countt].text;
				countt++;
			}
			adBool1 = true;
			if (adBool1)
			{
				if (Heyzap.HZInterstitialAd.IsAvailable()){
					Heyzap.HZInterstitialAd.Show();
					Heyzap.HZInterstitialAd.Fetch();
					
					adBool1 = false;
				}
				else if (admob.Admob.Instance().isInterstitialReady()){
					
					admob.Admob.Instance().showInterstitial();
					
					adBool1 = false;
				}
				
				else if (Advertisement.IsReady()){
					Advertisement.Show();
					
					adBool1 = false;
				}
				else{
					
					StartApp.StartAppWrapper.showAd();
					StartApp.StartAppWrapper.loadAd();
					
					adBool1 = false;
				}
			}
		}
	}
}
