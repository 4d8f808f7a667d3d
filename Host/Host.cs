using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Does Unity's part for the game's scripts: builds the "MainMenu" and "Hillss" scenes in code
/// (no art), runs the frames, and takes the player's clicks and finish-line crossings as commands
/// on standard input.
/// </summary>
public static class Host
{
	/// <summary>
	/// Real seconds in one frame; a power of two, so the timers count down without rounding.
	/// </summary>
	public const float Step = 1f / 32;
	public static bool quit;
	static Dictionary<GameObject, Action> clicks = new Dictionary<GameObject, Action>();
	static List<(GameObject overlay, GameObject[] buttons)> covers = new List<(GameObject, GameObject[])>();
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();

	static Host()
	{
		Application.quitting += () => quit = true;
	}

	public static void Main()
	{
		Load("MainMenu");
		string line;
		while (!quit && (line = Console.ReadLine()) != null)
			Try(() => Run(line.Trim()));
	}

	/// <summary>
	/// Runs one command: a button's name, "wait SECONDS", "enter TAG" or "show".
	/// </summary>
	public static void Run(string command)
	{
		string[] words = command.Split(' ', 2);
		if (words[0] == "wait")
			for (int frames = (int)(float.Parse(words[1], CultureInfo.InvariantCulture) / Step); frames > 0; frames--)
				Frame();
		else if (words[0] == "enter")
			Enter(words[1]);
		else if (words[0] == "show")
			foreach (GameObject root in SceneManager.GetActiveScene().roots.ToList())
				Show(root, "");
		else if (words[0] != "")
			Click(words[0]);
	}

	/// <summary>
	/// Replaces the running scene with a new one built in code, then wakes and starts it.
	/// </summary>
	public static void Load(string sceneName)
	{
		SceneManager.sceneToLoad = null;
		clicks.Clear();
		covers.Clear();
		started.Clear();
		SceneManager.SetActiveScene(SceneManager.CreateScene(sceneName));
		if (sceneName == "MainMenu")
			MainMenu();
		else
			Hillss();
		Console.WriteLine("Scene " + sceneName + " loaded");
		AfterFrame();
	}

	/// <summary>
	/// The first object of the running scene with that name, on screen or not.
	/// </summary>
	public static GameObject Find(string name)
	{
		return Objects().FirstOrDefault(o => o.name == name);
	}

	static void Frame()
	{
		Time.deltaTime = Step * Time.timeScale;
		foreach (MonoBehaviour behaviour in Behaviours().Where(started.Contains))
			Call(behaviour, "Update");
		AfterFrame();
	}

	/// <summary>
	/// Loads the scene asked for, which starts it, or gives each behaviour newly on screen Awake
	/// and Start.
	/// </summary>
	static void AfterFrame()
	{
		if (SceneManager.sceneToLoad != null)
		{
			Load(SceneManager.sceneToLoad);
			return;
		}
		List<MonoBehaviour> waking = Behaviours().Where(started.Add).ToList();
		foreach (MonoBehaviour behaviour in waking)
			Call(behaviour, "Awake");
		foreach (MonoBehaviour behaviour in waking)
			Call(behaviour, "Start");
	}

	/// <summary>
	/// A click reaches its handler only on a button on screen, interactable and not covered.
	/// </summary>
	static void Click(string name)
	{
		List<GameObject> buttons = Objects().Where(o => o.name == name && clicks.ContainsKey(o)).ToList();
		GameObject button = buttons.FirstOrDefault(o => o.activeInHierarchy);
		GameObject cover = covers.Where(c => c.overlay.activeInHierarchy && c.buttons.Contains(button)).Select(c => c.overlay).FirstOrDefault();
		if (buttons.Count == 0)
			Console.WriteLine("There is no " + name + " button");
		else if (button == null)
			Console.WriteLine(name + " is not on screen");
		else if (!button.GetComponent<Button>().interactable)
			Console.WriteLine(name + " is not interactable");
		else if (cover != null)
			Console.WriteLine(name + " is covered by " + cover.name);
		else
		{
			Try(clicks[button]);
			AfterFrame();
		}
	}

	static void Enter(string tag)
	{
		GameObject car = Objects().FirstOrDefault(o => o.tag == tag && o.activeInHierarchy && o.GetComponent<Collider>() != null);
		if (car == null)
		{
			Console.WriteLine("No " + tag + " car is in the race");
			return;
		}
		Console.WriteLine(car.name + " crosses the finish line");
		Call(Objects().Select(o => o.GetComponent<FinalTrigger>()).First(f => f != null), "OnTriggerEnter", car.GetComponent<Collider>());
		AfterFrame();
	}

	static void Show(GameObject o, string indent)
	{
		if (!o.activeSelf)
			return;
		Text text = o.GetComponent<Text>();
		Button button = o.GetComponent<Button>();
		Console.WriteLine(indent + o.name + (text == null ? "" : ": " + text.text) + (button == null ? "" : button.interactable ? " [button]" : " [button, not interactable]"));
		for (int i = 0; i < o.transform.childCount; i++)
			Show(o.transform.GetChild(i).gameObject, indent + "  ");
	}

	static IEnumerable<GameObject> Objects()
	{
		return SceneManager.GetActiveScene().roots.ToList().SelectMany(Tree);
	}

	static IEnumerable<GameObject> Tree(GameObject o)
	{
		return new[] { o }.Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Tree(o.transform.GetChild(i).gameObject)));
	}

	static List<MonoBehaviour> Behaviours()
	{
		return Objects().Where(o => o.activeInHierarchy).Select(o => o.GetComponent<MonoBehaviour>()).Where(b => b != null && b.enabled).ToList();
	}

	static void Call(MonoBehaviour behaviour, string method, params object[] arguments)
	{
		MethodInfo info = behaviour.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if (info != null)
			Try(() => info.Invoke(behaviour, arguments));
	}

	/// <summary>
	/// As in Unity, an exception in a script is printed and the game goes on.
	/// </summary>
	static void Try(Action action)
	{
		try
		{
			action();
		}
		catch (Exception e)
		{
			Console.WriteLine(e.GetBaseException().GetType().Name + ": " + e.GetBaseException().Message);
		}
	}

	static GameObject Add(string name, GameObject parent, bool active = true)
	{
		GameObject o = new GameObject(name);
		if (parent == null)
			SceneManager.GetActiveScene().roots.Add(o);
		else
			o.transform.SetParent(parent.transform);
		o.SetActive(active);
		return o;
	}

	static GameObject AddButton(string name, GameObject parent, Action handler)
	{
		GameObject o = Add(name, parent);
		o.AddComponent<Button>();
		clicks[o] = handler;
		return o;
	}

	static Text AddText(string name, GameObject parent)
	{
		return Add(name, parent).AddComponent<Text>();
	}

	/// <summary>
	/// A car prefab: kept out of the scene until Instantiate spawns it.
	/// </summary>
	static GameObject Car(string name, string tag)
	{
		GameObject car = new GameObject(name);
		car.tag = tag;
		car.AddComponent<Collider>();
		return car;
	}

	/// <summary>
	/// The menu: the rate prompt open over the hidden main panel, all under the loading panel.
	/// </summary>
	static void MainMenu()
	{
		MainMenuHandler menu = Add("MainMenuHandler", null).AddComponent<MainMenuHandler>();
		RewardBaseVideo video = Add("RewardBaseVideo", null).AddComponent<RewardBaseVideo>();
		menu.AudSrc = Add("Music", null).AddComponent<AudioSource>();
		menu.aud = Add("ClickSound", null).AddComponent<AudioSource>();
		menu.Canvass = Add("Canvas", null);
		menu.cash = AddText("Cash", menu.Canvass);
		menu.Panel = new[] { "MainPanel", "SettingsPanel", "GaragePanel", "LevelSelectPanel" }.Select(name => Add(name, menu.Canvass, false)).ToArray();

		GameObject main = menu.Panel[0];
		menu.animm = main.AddComponent<Animator>();
		AddButton("SettingBtn", main, menu.SettingBtn);
		AddButton("MainManuNext", main, menu.MainManuNext);
		AddButton("ExitBtn", main, menu.ExitBtn);
		AddButton("onrateus", main, menu.onrateus);
		AddButton("onMoreGame", main, menu.onMoreGame);
		AddButton("onLinkBtn", main, menu.onLinkBtn);
		AddButton("watch_video", main, () => video.watch_video(1));

		GameObject settings = menu.Panel[1];
		AddButton("SettingBck", settings, menu.SettingBck);
		menu.offf = AddButton("SoundOffBtn", settings, menu.SoundOffBtn);
		menu.onn = AddButton("SoundOnBtn", settings, menu.SoundOnBtn);
		AddButton("Steering", settings, menu.Steering);
		AddButton("Controls", settings, menu.Controls);

		// The garage opens on slot 0: the first car and its three stat images.
		GameObject garage = menu.Panel[2];
		menu.GOList = Enumerable.Range(0, 4).Select(i => Add("GOList" + i, garage, i == 0)).ToArray();
		menu.IMG = Enumerable.Range(0, 11).Select(i => Add("IMG" + i, garage, i >= 2 && i <= 4)).ToArray();
		menu.TBtn = Add("TBtn", garage);
		menu.ratea = new[] { AddButton("onrateus2", garage, menu.onrateus2), Add("RateText", garage) };
		foreach (GameObject rate in menu.ratea)
			rate.SetActive(false);
		AddButton("garagePrev", garage, menu.garagePrev);
		AddButton("garageNext", garage, menu.garageNext);
		menu.slectbtn = AddButton("selectBtn", garage, menu.selectBtn);
		AddButton("GaragBck", garage, menu.GaragBck);

		// Children 0-5 are the level buttons and 6-11 their lock overlays.
		GameObject levels = menu.Panel[3];
		levels.AddComponent<LevelSelection>().obj1 = levels;
		Action[] levelHandlers = { menu.Level1, menu.Level2, menu.Level3, menu.Level4, menu.Level5, menu.Level6 };
		GameObject[] levelButtons = Enumerable.Range(0, 6).Select(i => AddButton("Level" + (i + 1), levels, levelHandlers[i])).ToArray();
		for (int i = 0; i < 6; i++)
			covers.Add((Add("Lock" + (i + 1), levels), new[] { levelButtons[i] }));
		AddButton("LevelSelBck", levels, menu.LevelSelBck);

		menu.ratePnl = Add("RatePnl", menu.Canvass);
		AddButton("LaterBtn", menu.ratePnl, menu.LaterBtn);
		AddButton("OneBtn", menu.ratePnl, menu.OneBtn);
		AddButton("FourBtn", menu.ratePnl, menu.FourBtn);
		menu.LaodingPnl = Add("LoadingPnl", menu.Canvass);
		covers.Add((menu.LaodingPnl, clicks.Keys.ToArray()));
	}

	/// <summary>
	/// The race: six level objects with three spawn points each, the car prefabs, the finish line
	/// and the race's panels.
	/// </summary>
	static void Hillss()
	{
		PlayerIns race = Add("PlayerIns", null).AddComponent<PlayerIns>();
		FinalTrigger line = Add("FinishLine", null).AddComponent<FinalTrigger>();
		line.gameObject.AddComponent<Collider>();
		line.carName = Enumerable.Range(0, 3).Select(i => AddText("CarName" + i, line.gameObject)).ToArray();
		race.AudSrc = Add("Music", null).AddComponent<AudioSource>();
		race.aud = Add("ClickSound", null).AddComponent<AudioSource>();
		race.Levels = Enumerable.Range(1, 6).Select(i => Add("Level" + i, null)).ToArray();
		race.transformm = new Transform[18];
		for (int i = 0; i < 18; i++)
		{
			race.transformm[i] = Add("SpawnPoint" + i, race.Levels[i / 3]).transform;
			race.transformm[i].position = new Vector3(i, 0, 0);
		}
		race.Player = new[] { Car("Car1", "Player"), Car("Car2", "Player"), Car("Car3", "Player") };
		race.AICar = new[] { Car("Alex", "AICar"), Car("Steve", "AICar2") };
		// The rivals set off at the speed that their controllers hold.
		foreach (GameObject rival in race.AICar)
			rival.AddComponent<RCC_CarControllerV3>().speed = 100;
		line.Car10 = race.AICar[0];
		line.Car60 = race.AICar[1];

		race.RccCanv = line.RccCanv = Add("RCCCanvas", null);
		GameObject canvas = Add("Canvas", null);
		race.GamePlayPnl = line.gamePlayPnl = Add("GamePlayPnl", canvas);
		race.time = AddText("Time", race.GamePlayPnl);
		race.cash = AddText("Cash", race.GamePlayPnl);
		AddButton("PauseBtn", race.GamePlayPnl, race.PauseBtn);
		race.PausePnl = line.PausePnl = Add("PausePnl", canvas, false);
		AddButton("ResumeBtn", race.PausePnl, race.ResumeBtn);
		race.TimeOver = Add("TimeOver", canvas, false);
		line.CompletePnl = Add("CompletePnl", canvas, false);
		AddButton("Nextbtn", line.CompletePnl, race.Nextbtn);
		race.LevelFail = line.levelFail = Add("LevelFail", canvas, false);
		foreach (GameObject panel in new[] { race.PausePnl, race.TimeOver, line.levelFail })
			AddButton("RestartBtn", panel, race.RestartBtn);
		foreach (GameObject panel in new[] { race.PausePnl, race.TimeOver, line.CompletePnl, line.levelFail })
			AddButton("MainMenuBtn", panel, race.MainMenuBtn);
		line.namee = Enumerable.Range(0, 6).Select(i => AddText("Name" + i, i < 3 ? line.CompletePnl : line.levelFail)).ToArray();

		race.ratePnl = line.ratePnl = Add("RatePnl", canvas, false);
		AddButton("LaterBtn", race.ratePnl, race.LaterBtn);
		AddButton("OneBtn", race.ratePnl, race.OneBtn);
		AddButton("FourBtn", race.ratePnl, race.FourBtn);
	}
}
