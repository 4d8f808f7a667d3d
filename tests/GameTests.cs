/*
 * Plays the game by feeding Host.Run the same commands a player types on standard input, then
 * checks scene objects, PlayerPrefs, static game fields and printed text. Printed lines, including
 * the Debug.Log messages of ads and links, land in a StringWriter that Said drains, so each
 * assertion sees only what the steps after the last drain printed. Time moves only through "wait"
 * commands, one Host.Step of 1/32 s per frame: "wait 1" runs 32 frames and "wait 0.05" just one.
 * Menu and Race chain the usual clicks into the main panel or a race.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game through Host's scenes, frames, clicks and finish-line crossings. The engine's
/// state is static, so the tests run one at a time and each starts from a fresh install.
/// </summary>
public class GameTests
{
	/// <summary>
	/// Holds everything written through Console, which is where both Host's messages and Debug.Log
	/// go.
	/// </summary>
	StringWriter output = new StringWriter();

	/// <summary>
	/// xUnit builds a new instance for each test, so this resets the static state a previous test
	/// may have left: saved prefs, a paused or stopped timeScale and FinalTrigger.timeTrue.
	/// </summary>
	public GameTests()
	{
		// Redirected before the load so the banners shown while the menu builds are captured;
		// MenuShowsBothBannersAndTriesAdMobFirst reads them with its first Said.
		Console.SetOut(output);
		// An empty store makes the load below a first launch, which seeds level 1 and 500 cash.
		PlayerPrefs.DeleteAll();
		Time.timeScale = 1;
		FinalTrigger.timeTrue = false;
		Host.Load("MainMenu");
	}

	/// <summary>
	/// Each command acts as one line of input; a refused click only prints its reason, so tests
	/// look for it in Said rather than catching exceptions.
	/// </summary>
	void Play(params string[] commands)
	{
		foreach (string command in commands)
			Host.Run(command);
	}

	/// <summary>
	/// What was printed since the last call.
	/// </summary>
	string Said()
	{
		string said = output.ToString();
		// Clearing here is what lets a bare Said() call throw away earlier output.
		output.GetStringBuilder().Clear();
		return said;
	}

	/// <summary>
	/// Find gives the first object with that name, or null when there is none; activeInHierarchy is
	/// false whenever a parent panel is hidden.
	/// </summary>
	static bool On(string name) { return Host.Find(name).activeInHierarchy; }

	static string Text(string name) { return Host.Find(name).GetComponent<Text>().text; }

	/// <summary>
	/// Name0-2 sit under CompletePnl and Name3-5 under LevelFail, so Names(0) reads the winning
	/// list and Names(3) the failing one.
	/// </summary>
	static string[] Names(int first) { return Enumerable.Range(first, 3).Select(i => Text("Name" + i)).ToArray(); }

	static bool[] LevelsOn() { return Enumerable.Range(1, 6).Select(i => On("Level" + i)).ToArray(); }

	/// <summary>
	/// Host places spawn point i at x = i, so equal positions identify the exact point where the
	/// clone was put.
	/// </summary>
	static void AssertAt(string car, int point)
	{
		Assert.Equal(PlayerIns.Instance.transformm[point].position, Host.Find(car).transform.position);
	}

	/// <summary>
	/// The loading ends and the rate prompt is closed, on the main panel.
	/// </summary>
	void Menu() { Play("wait 1", "LaterBtn"); }

	/// <summary>
	/// selectBtn works on slot 0 without extra cash, and "wait 1" ends the loading panel that
	/// otherwise covers every menu button; the level must already be reached, or its lock covers
	/// the button.
	/// </summary>
	void Race(int level) { Menu(); Play("MainManuNext", "selectBtn", "wait 1", "Level" + level); }

	[Fact]
	public void FirstLaunchSeedsLevelOneAnd500CashOnce()
	{
		// These values come from the constructor's first launch; the second load must leave the
		// changed values alone.
		Assert.Equal(1, PlayerPrefs.GetInt("levels"));
		Assert.Equal(500, PlayerPrefs.GetInt("Cashh"));
		PlayerPrefs.SetInt("levels", 3);
		PlayerPrefs.SetInt("Cashh", 42);
		Host.Load("MainMenu");
		Assert.Equal(3, PlayerPrefs.GetInt("levels"));
		Assert.Equal(42, PlayerPrefs.GetInt("Cashh"));
	}

	[Fact]
	public void MusicSwitchIsStoredAndFollowedInMenuAndRace()
	{
		Menu();
		Play("SettingBtn", "SoundOffBtn");
		Assert.Equal(1, PlayerPrefs.GetInt("Muzic"));
		Assert.False(Host.Find("Music").GetComponent<AudioSource>().enabled);
		Assert.True(On("SoundOnBtn"));
		Assert.False(On("SoundOffBtn"));
		Host.Load("MainMenu");
		Assert.False(Host.Find("Music").GetComponent<AudioSource>().enabled);
		// activeSelf rather than On, because the settings panel is hidden at this point.
		Assert.True(Host.Find("SoundOnBtn").activeSelf);
		Race(1);
		// 0.1 s is three frames (3.2 rounded down), enough for the race's behaviours to wake and
		// update.
		Play("wait 0.1");
		Assert.False(Host.Find("Music").GetComponent<AudioSource>().enabled);
	}

	[Fact]
	public void SettingsPanelOpensAndReturns()
	{
		Menu();
		Play("SettingBtn");
		Assert.True(On("SettingsPanel"));
		Assert.False(On("MainPanel"));
		Play("SettingBck");
		Assert.True(On("MainPanel"));
		Assert.False(On("SettingsPanel"));
	}

	[Fact]
	public void GarageShowsEachSlotAndTakesTheBottomBanner()
	{
		Menu();
		Said();
		Play("MainManuNext");
		Assert.True(On("GaragePanel"));
		Assert.Contains("AdMob banner smartbanner removed", Said());
		Play("garageNext");
		Assert.True(On("GOList1"));
		Assert.False(On("GOList0"));
		// Slot 1 shows IMG0 and IMG5 in place of slot 0's IMG2 to IMG4.
		Assert.True(On("IMG0"));
		Assert.True(On("IMG5"));
		Assert.False(On("IMG2"));
		Play("garageNext", "garageNext");
		Assert.True(On("GOList3"));
		// The last slot offers rating in place of selecting.
		Assert.True(On("onrateus2"));
		Assert.False(On("selectBtn"));
		Play("GaragBck");
		Assert.True(On("MainPanel"));
		Assert.Contains("AdMob banner smartbanner shown", Said());
	}

	[Fact]
	public void GarageWrapsAtBothEnds()
	{
		Menu();
		// Going back from slot 0 wraps to slot 3.
		Play("MainManuNext", "garagePrev");
		Assert.True(On("GOList3"));
		Assert.True(On("RateText"));
		Play("garageNext");
		Assert.True(On("GOList0"));
		Assert.False(On("GOList3"));
		Assert.True(On("selectBtn"));
	}

	[Fact]
	public void CashUnlocksEachCarAtItsPrice()
	{
		Menu();
		Play("MainManuNext", "wait 0.1");
		Assert.True(Host.Find("selectBtn").GetComponent<Button>().interactable);
		string[] locks = { "IMG0", "IMG1" };
		int[] prices = { 3500, 7000 };
		for (int car = 0; car < 2; car++)
		{
			// One below the price must keep the car locked; the wait after each change lets Update
			// see the new cash.
			PlayerPrefs.SetInt("Cashh", prices[car] - 1);
			Play("garageNext", "wait 0.1");
			Said();
			Play("selectBtn");
			Assert.Contains("selectBtn is not interactable", Said());
			Assert.True(On(locks[car]));
			PlayerPrefs.SetInt("Cashh", prices[car]);
			Play("wait 0.1");
			Assert.Equal(prices[car].ToString(), Text("Cash"));
			Assert.True(Host.Find("selectBtn").GetComponent<Button>().interactable);
			Assert.False(On(locks[car]));
		}
	}

	[Fact]
	public void SelectingACarStoresItAndOpensLevelSelect()
	{
		Menu();
		PlayerPrefs.SetInt("Cashh", 3500);
		Play("MainManuNext", "garageNext", "wait 0.1", "selectBtn");
		// Slot 1 bought at exactly its price of 3500 sets only car2.
		Assert.Equal(new[] { 0, 1, 0 }, new[] { "car1", "car2", "car3" }.Select(PlayerPrefs.GetInt));
		Assert.True(On("LevelSelectPanel"));
		Assert.False(On("GaragePanel"));
		Assert.True(On("LoadingPnl"));
	}

	[Fact]
	public void LoadingEndsAtOnceWhenTheAdMobInterstitialCloses()
	{
		Assert.True(On("LoadingPnl"));
		// No Menu here: a single frame is enough, since the interstitial reports its closing as
		// soon as it is shown.
		Play("wait 0.05");
		Assert.False(On("LoadingPnl"));
		Assert.True(Host.Find("MainPanel").GetComponent<Animator>().enabled);
		Assert.Contains("AdMob interstitial shown", Said());
	}

	[Fact]
	public void LevelSelectLocksLevelsNotReached()
	{
		Menu();
		PlayerPrefs.SetInt("levels", 2);
		Play("MainManuNext", "selectBtn", "wait 1");
		// With levels at 2, only levels 1 and 2 are uncovered.
		Assert.Equal(new[] { false, false, true, true, true, true }, Enumerable.Range(1, 6).Select(i => On("Lock" + i)));
		Said();
		Play("Level3");
		// Host refuses the click because Lock3 is on screen over the button, so no scene is
		// requested.
		Assert.Contains("Level3 is covered by Lock3", Said());
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Play("LevelSelBck");
		Assert.True(On("GaragePanel"));
		Assert.False(On("LevelSelectPanel"));
	}

	[Fact]
	public void LevelButtonFlagsOneLevelKeepsProgressAndLoadsTheRace()
	{
		Menu();
		PlayerPrefs.SetInt("levels", 3);
		Play("MainManuNext", "selectBtn", "wait 1");
		Said();
		Play("Level2");
		Assert.Equal("Hillss", SceneManager.GetActiveScene().name);
		// Only the chosen level's static flag is set, and picking a level below the one reached
		// leaves progress at 3.
		Assert.Equal(new[] { false, true, false, false, false, false }, new[] { MainMenuHandler.L1, MainMenuHandler.L2, MainMenuHandler.L3, MainMenuHandler.L4, MainMenuHandler.L5, MainMenuHandler.L6 });
		Assert.Equal(3, PlayerPrefs.GetInt("levels"));
		Assert.Contains("AdMob banner smartbanner removed", Said());
	}

	[Fact]
	public void SteeringButtonsSetTheCarControllerFlags()
	{
		Menu();
		Play("SettingBtn", "Steering");
		Assert.True(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
		Play("Controls");
		Assert.False(RCC_Settings.Instance.useSteeringWheelForSteering);
		Assert.False(RCC_Settings.Instance.useAccelerometerForSteering);
	}

	[Fact]
	public void LinksOpenStorePagesAndExitQuits()
	{
		Menu();
		Said();
		// garagePrev reaches slot 3, where onrateus2 is on screen; the four link buttons each open
		// one store page.
		Play("onrateus", "onMoreGame", "onLinkBtn", "MainManuNext", "garagePrev", "onrateus2", "GaragBck", "ExitBtn");
		string said = Said();
		Assert.Equal(4, said.Split("Opening https://play.google.com/store/apps/").Length - 1);
		Assert.Contains("developer?id=Sample%20Games", said);
		// Only Host.Main reads quit, so the tests that run after this one still accept commands.
		Assert.True(Host.quit);
	}

	[Fact]
	public void MenuRatePromptRestoresTimeAndOpensTheStore()
	{
		Play("wait 1");
		// Forced to 0 to prove that OneBtn restores normal speed.
		Time.timeScale = 0;
		Said();
		Play("OneBtn");
		Assert.False(On("RatePnl"));
		Assert.True(On("MainPanel"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Opening https://play.google.com/store/apps/details", Said());
	}

	[Fact]
	public void MenuShowsBothBannersAndTriesAdMobFirst()
	{
		string said = Said();
		Assert.Contains("AdMob banner smartbanner shown at BOTTOM_CENTER", said);
		Assert.Contains("AdMob banner main shown at TOP_CENTER", said);
		Menu();
		Play("MainManuNext");
		Said();
		// AdMob's interstitial is ready here, so Heyzap is never asked.
		Play("selectBtn");
		said = Said();
		Assert.Contains("AdMob interstitial shown", said);
		Assert.DoesNotContain("Heyzap", said);
	}

	[Fact]
	public void FinishedRewardedVideoPays100Cash()
	{
		Menu();
		Said();
		Play("watch_video");
		Assert.Equal(1, PlayerPrefs.GetInt("Video_Options"));
		// 500 starting cash plus the 100 reward, which is paid because the video reports Finished.
		Assert.Equal(600, PlayerPrefs.GetInt("Cashh"));
		Assert.Contains("Unity Ads rewardedVideo shown", Said());
	}

	[Fact]
	public void RaceSpawnsTheChosenCarAndRivalsOnTheFlaggedLevel()
	{
		Race(1);
		Assert.Equal(new[] { true, false, false, false, false, false }, LevelsOn());
		Play("wait 0.05");
		Assert.Equal("37", Text("Time"));
		// Level 1 uses spawn points 0-2: the player on 0, Steve on 1 and Alex on 2.
		AssertAt("Car1(Clone)", 0);
		AssertAt("Alex(Clone)", 2);
		AssertAt("Steve(Clone)", 1);
		Assert.Null(Host.Find("Car2(Clone)"));
	}

	[Fact]
	public void LevelFourHasItsOwnTimeAndSpawnPoints()
	{
		PlayerPrefs.SetInt("levels", 4);
		Race(4);
		Assert.Equal(new[] { false, false, false, true, false, false }, LevelsOn());
		Play("wait 0.05");
		Assert.Equal("42", Text("Time"));
		// Level 4 uses points 9-11, its index 3 times three.
		AssertAt("Car1(Clone)", 9);
		AssertAt("Alex(Clone)", 10);
		AssertAt("Steve(Clone)", 11);
	}

	[Fact]
	public void CountdownEndsInTimeOver()
	{
		Race(1);
		Play("wait 10");
		// After ten seconds the display reads 28, and the next 28 seconds are enough for time to
		// run out.
		Assert.Equal("28", Text("Time"));
		Assert.False(On("TimeOver"));
		Play("wait 28");
		Assert.True(On("TimeOver"));
		Assert.False(On("RCCCanvas"));
		Assert.False(On("GamePlayPnl"));
		Assert.True(Time.timeScale < 0.001f);
	}

	[Fact]
	public void PauseStopsTimeAndResumeRestartsIt()
	{
		Race(1);
		Play("wait 1");
		Said();
		Play("PauseBtn");
		Assert.Equal(0, Time.timeScale);
		Assert.True(On("PausePnl"));
		Assert.False(On("GamePlayPnl"));
		// Frames still run during the pause, but Host gives them a deltaTime of Step times 0, so
		// the display stays at 37.
		Play("wait 5");
		Assert.Equal("37", Text("Time"));
		Assert.Contains("AdMob interstitial shown", Said());
		Play("ResumeBtn");
		Assert.Equal(1, Time.timeScale);
		Assert.False(On("PausePnl"));
		Assert.True(On("GamePlayPnl"));
	}

	[Fact]
	public void WinningFirstPays1000ListsTheFinishAndShowsHeyzapFirst()
	{
		Race(1);
		Play("wait 1");
		Said();
		Play("enter Player");
		Assert.True(On("CompletePnl"));
		// 500 starting cash plus 1000 for first place.
		Assert.Equal(1500, PlayerPrefs.GetInt("Cashh"));
		// Only the player crossed, so the rivals' order (Steve before Alex) comes from the game
		// rather than from crossings.
		Assert.Equal(new[] { "You", "Steve", "Alex" }, Names(0));
		Assert.True(On("RatePnl"));
		Assert.True(Time.timeScale < 0.001f);
		string said = Said();
		Assert.Contains("Heyzap interstitial shown", said);
		Assert.DoesNotContain("AdMob", said);
	}

	[Fact]
	public void TwoRivalsFirstFailTheRaceAndAThirdPlayerIsListed()
	{
		Race(1);
		// Alex carries the tag AICar and Steve AICar2, so these are two separate crossings.
		Play("enter AICar", "enter AICar2");
		Assert.True(On("LevelFail"));
		Assert.Equal(new[] { "Alex", "Steve", "" }, Names(3));
		// Both rivals are halted once the race is lost.
		Assert.All(PlayerIns.Instance.AICar, car => Assert.Equal(0, car.GetComponent<RCC_CarControllerV3>().speed));
		// A late crossing by the player fills the empty third place.
		Play("enter Player");
		Assert.Equal(new[] { "Alex", "Steve", "You" }, Names(3));
		Assert.DoesNotContain("Exception", Said());
	}

	[Fact]
	public void NextLevelUnlocksTheNextLevelAndReturnsToTheMenu()
	{
		Race(1);
		Play("enter Player", "Nextbtn");
		// Winning level 1 unlocks level 2, and Nextbtn goes back to the menu with normal time.
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Time.timeScale);
		Race(1);
		Play("enter Player", "Nextbtn");
		// Replaying level 1 does not raise progress past 2.
		Assert.Equal(2, PlayerPrefs.GetInt("levels"));
	}

	[Fact]
	public void RestartReloadsTheRaceAndMainMenuLeavesIt()
	{
		Race(1);
		// Host clicks the first on-screen button with a given name, so this RestartBtn is the one
		// on PausePnl, even though TimeOver and LevelFail hold buttons of the same name.
		Play("wait 5", "PauseBtn", "RestartBtn", "wait 1");
		Assert.Equal("Hillss", SceneManager.GetActiveScene().name);
		Assert.Equal("37", Text("Time"));
		Assert.Equal(1, Time.timeScale);
		// The same rule picks the MainMenuBtn on PausePnl.
		Play("PauseBtn", "MainMenuBtn");
		Assert.Equal("MainMenu", SceneManager.GetActiveScene().name);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void RaceRatePromptRestoresTimeAndOpensTheStore()
	{
		Race(1);
		Play("enter Player");
		Said();
		// The race's rate panel is open after a win, as the winning test shows.
		Play("FourBtn");
		Assert.False(On("RatePnl"));
		Assert.Equal(1, Time.timeScale);
		Assert.Contains("Opening https://play.google.com/store/apps/details", Said());
	}

	[Fact]
	public void RaceShowsAnInterstitialAtStartAndHeyzapAfterTimeOver()
	{
		Race(1);
		Said();
		// One frame into the race, an AdMob interstitial is shown.
		Play("wait 0.05");
		Assert.Contains("AdMob interstitial shown", Said());
		// Heyzap waits for time over, which falls between 36 and 38 seconds in.
		Play("wait 36");
		Assert.DoesNotContain("Heyzap", Said());
		Play("wait 2");
		Assert.Contains("Heyzap interstitial shown", Said());
	}
}
