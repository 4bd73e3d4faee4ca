// The start: plays Unity's part for the game. It registers builders for the menu scene (0) and the
// gameplay scene (1), which make the objects that the scripts' fields and lookups name, with blank
// placeholders for art; it loads the menu, then reads commands from standard input, one a line,
// and after each prints what the player sees. The player log (print, ads, analytics) goes to
// standard error.
//   <handler> <argument>   clicks the shown button that sends it: MainMenubtn Play, Levelselection 1
//   wait <seconds>         runs frames of 1/60 s
//   key <KeyCode>          holds the key for one frame: key Escape
//   trigger <a> <b>        a trigger contact between two shown objects: trigger Bike Checkpoint1
//   collide <a> <b>        a collision between two shown objects: collide Bike Barrier
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using SWS;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
	public const float FrameSeconds = 1f / 60f;

	/// <summary>Panels, images and objects that the report lists while they are shown.</summary>
	private static readonly List<GameObject> listed = new List<GameObject>();

	/// <summary>Each button with the handler and argument that a click on it sends.</summary>
	private static readonly List<(Button button, GameObject target, string handler, object arg)> buttons = new List<(Button, GameObject, string, object)>();

	private static readonly List<Text> texts = new List<Text>();

	// Assets, shared by both scenes.
	private static readonly Material bikeMaterial = new Material { name = "bike material" };

	private static readonly Texture[] bikeTextures = { new Texture { name = "bike0" }, new Texture { name = "bike1" }, new Texture { name = "bike2" } };

	public static void Main()
	{
		Console.WriteLine(Start() + "\n");
		string line;
		while (!Host.HasQuit && (line = Console.ReadLine()) != null)
		{
			try
			{
				Console.WriteLine(Do(line) + "\n");
			}
			catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
			{
				Console.WriteLine("cannot read: " + line);
			}
		}
	}

	/// <summary>Registers the two scenes and loads the menu, as the player starts the game.</summary>
	public static string Start()
	{
		SceneManager.Register(0, BuildMenu);
		SceneManager.Register(1, BuildGame);
		SceneManager.LoadScene(0);
		Step();
		return Report();
	}

	/// <summary>Runs one command and reports what is shown after it.</summary>
	public static string Do(string line)
	{
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string arg = words.Length > 1 ? words[1] : "";
		switch (words.FirstOrDefault())
		{
		case null:
			break;
		case "wait":
			for (int i = (int)Math.Round(float.Parse(arg, CultureInfo.InvariantCulture) / FrameSeconds); i > 0; i--)
			{
				Host.Frame(FrameSeconds);
			}
			break;
		case "key":
			KeyCode key = Enum.Parse<KeyCode>(arg);
			Host.Hold(key, true);
			Step();
			Host.Hold(key, false);
			break;
		case "trigger":
		case "collide":
			GameObject a = GameObject.Find(arg);
			GameObject b = GameObject.Find(words[2]);
			if (a == null || b == null || !(words[0] == "trigger" ? Host.Trigger(a, b) : Host.Collide(a, b)))
			{
				return "no contact\n" + Report();
			}
			Step();
			break;
		default:
			var click = buttons.FirstOrDefault(c => c.handler == words[0] && c.arg.ToString() == arg && c.button.interactable && c.button.gameObject.activeInHierarchy);
			if (click.button == null)
			{
				return "no such button shown\n" + Report();
			}
			click.target.SendMessage(click.handler, click.arg);
			Step();
			break;
		}
		return Report();
	}

	/// <summary>One frame, and one more when it loaded a scene, so that the new scene has started.</summary>
	private static void Step()
	{
		if (Host.Frame(FrameSeconds))
		{
			Host.Frame(FrameSeconds);
		}
	}

	private static string Report()
	{
		AudioSource music = SoundManager.instance?.GetComponent<AudioSource>();
		return string.Join("\n",
			"shown: " + string.Join(" ", listed.Where(o => o.activeInHierarchy).Select(o => o.name)),
			"buttons: " + string.Join(" ", buttons.Where(c => c.button.gameObject.activeInHierarchy).Select(c => c.button.interactable ? c.button.gameObject.name : "(" + c.button.gameObject.name + ")")),
			"texts: " + string.Join(" ", texts.Where(t => t.gameObject.activeInHierarchy).Select(t => t.gameObject.name + "=" + t.text)),
			"prefs: " + string.Join(" ", Host.Prefs.Select(p => p.Key + "=" + p.Value)),
			"music: " + (music == null ? "none" : music.mute ? "muted" : "on") + ", bike: " + bikeMaterial.mainTexture?.name + ", time scale: " + Time.timeScale);
	}

	private static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject obj = new GameObject(name) { tag = tag };
		obj.transform.parent = parent;
		obj.SetActive(active);
		return obj;
	}

	private static GameObject Listed(GameObject obj)
	{
		listed.Add(obj);
		return obj;
	}

	private static GameObject Clickable(string name, Transform parent, GameObject target, string handler, object arg, bool active = true)
	{
		GameObject obj = Make(name, parent, active);
		buttons.Add((obj.AddComponent<Button>(), target, handler, arg));
		return obj;
	}

	private static Text Label(string name, Transform parent)
	{
		Text text = Make(name, parent).AddComponent<Text>();
		texts.Add(text);
		return text;
	}

	private static GameObject Solid(string name, Transform parent, string tag)
	{
		GameObject obj = Make(name, parent, true, tag);
		obj.AddComponent<BoxCollider>();
		return obj;
	}

	/// <summary>A canvas with the panels, only the first-shown one active, each with buttons that send their own name.</summary>
	private static GameObject[] Panels(string[] names, int shownFirst, string[][] buttonNames, GameObject target, string handler)
	{
		Transform canvas = Make("Canvas").transform;
		GameObject[] panels = names.Select((name, i) => Listed(Make(name, canvas, i == shownFirst))).ToArray();
		for (int i = 0; i < panels.Length; i++)
		{
			foreach (string name in buttonNames[i])
			{
				Clickable(name, panels[i].transform, target, handler, name);
			}
		}
		return panels;
	}

	/// <summary>Each scene has one; the copy that comes with a reloaded scene removes itself.</summary>
	private static void NewScene()
	{
		listed.Clear();
		buttons.Clear();
		texts.Clear();
		GameObject soundManager = Make("SoundManager");
		soundManager.AddComponent<AudioSource>();
		soundManager.AddComponent<SoundManager>();
	}

	private static void BuildMenu()
	{
		NewScene();
		GameObject menu = Make("MainMenu");
		MainMenuScripts scripts = menu.AddComponent<MainMenuScripts>();
		string[] panelNames = { "MainPanel", "BikeSelectionPanel", "LevelSelectionPanel", "QuitPanel", "LoadingPanel", "SettingsPanel" };
		string[][] panelButtons = { new[] { "Play", "Setting", "RateUs", "MoreGames", "PrivacyPolicy" }, new[] { "Prev", "Next", "MenuBack" }, new[] { "CarselectionBack" }, new[] { "Cross", "Tick" }, new string[0], new[] { "Crossstting" } };
		scripts.Menupanel = Panels(panelNames, 0, panelButtons, menu, "MainMenubtn");
		Transform[] panels = scripts.Menupanel.Select(p => p.transform).ToArray();
		Transform canvas = panels[0].parent;
		(string name, string handler)[] bikeButtons = { ("use", "use"), ("use 1", "usecar1"), ("buy 1", "buycar1"), ("use 2", "usecar2"), ("buy 2", "buycar2") };
		scripts.carslectbtn = bikeButtons.Select(b => Clickable(b.name, panels[1], menu, "MainMenubtn", b.handler, false)).ToArray();
		scripts.lockimg1 = Listed(Make("lock1", panels[1], false));
		scripts.lockimg2 = Listed(Make("lock2", panels[1], false));
		scripts.priceimg1 = Listed(Make("price1", panels[1], false));
		scripts.priceimg2 = Listed(Make("price2", panels[1], false));
		scripts.enoughcoinimg = Listed(Make("NotEnoughCoins", canvas, false));
		scripts.levelselectionactive = Make("LevelButtons", panels[2]);
		for (int level = 1; level <= 10; level++)
		{
			// Level 1 is playable for a new player.
			Clickable("Level" + level, scripts.levelselectionactive.transform, menu, "Levelselection", level).GetComponent<Button>().interactable = level == 1;
		}
		scripts.Soundon = Clickable("Soundon", panels[5], menu, "MainMenubtn", "SoundOn", false);
		scripts.Soundoff = Clickable("Soundoff", panels[5], menu, "MainMenubtn", "SoundOff");
		scripts.winscore = Label("Score", canvas);
		scripts.bikeMaterial = bikeMaterial;
		scripts.bikeTexture = bikeTextures;

		GameObject target = Make("CameraTarget");
		target.transform.position = new Vector3(0f, 2f, -6f);
		target.transform.rotation = Quaternion.Euler(10f, 0f, 0f);
		GameObject camera = Make("MenuCamera");
		camera.transform.position = new Vector3(0f, 3f, -10f);
		Rotatecavv spin = camera.AddComponent<Rotatecavv>();
		spin.cube = target.transform;
		spin.driver2 = Listed(Make("Driver2", null, false));
		Make("Cylinder").AddComponent<clinrotate>();
		Make("Tyre").AddComponent<tyrerote>();
		GameObject clickSound = Make("ClickSound");
		clickSound.AddComponent<AudioSource>();
		clickSound.AddComponent<sound>();
	}

	private static void BuildGame()
	{
		NewScene();
		GameObject manager = Make("GameManager");
		GameManager game = manager.AddComponent<GameManager>();
		string[] panelNames = { "WinPanel", "FailPanel", "PausePanel", "IntroPanel", "PlayPanel" };
		string[][] panelButtons = { new[] { "Next", "Home", "Restart" }, new[] { "Restart", "Home" }, new[] { "Resume", "Restart", "Home" }, new string[0], new[] { "pause", "closbtn" } };
		game.gmpanels = Panels(panelNames, 3, panelButtons, manager, "gameplaybtn");
		Transform canvas = game.gmpanels[0].transform.parent;
		game.timerText = Label("Timer", canvas);
		game.winscore = Label("Score", canvas);
		game.bikeMaterial = bikeMaterial;
		game.bikeTexture = bikeTextures;
		game.meh = new MeshRenderer[0];

		// Ten layouts, each with three checkpoints named in route order, colliders off.
		game.LevelsDesign = Make("LevelsDesign");
		for (int level = 1; level <= 10; level++)
		{
			Transform layout = Listed(Make("Level" + level, game.LevelsDesign.transform, false)).transform;
			for (int c = 1; c <= 3; c++)
			{
				GameObject checkpoint = Solid("Checkpoint" + c, layout, "checkpoint");
				checkpoint.transform.position = new Vector3(20f * (c % 2), 0f, 50f * c);
				checkpoint.GetComponent<BoxCollider>().enabled = false;
			}
		}
		Solid("Barrier", null, "Barriers");
		Solid("LevelFail", null, "levelfail");
		Listed(Solid("Doorlock", null, "Doorlock"));
		GameObject[] doors = { Listed(Make("Door1", null, false)), Listed(Make("Door2", null, false)), Listed(Make("Door3", null, false)) };
		GameObject gear = Listed(Make("Gear"));
		Listed(Make("Audience", null, true, "audin")).AddComponent<Animator>().enabled = false;
		Listed(Make("AudienceOut", null, true, "audout"));
		GameObject particles = Make("CheckpointParticles");
		particles.AddComponent<ParticleSystem>();

		// The bike stays off through the intro; the arrow rides on it.
		GameObject bike = Listed(Solid("Bike", null, "Player"));
		bike.SetActive(false);
		bike.AddComponent<AudioSource>();
		triggercheckpoint rider = bike.AddComponent<triggercheckpoint>();
		rider.impact = new AudioClip();
		rider.checkpointparticles = particles.GetComponent<ParticleSystem>();
		rider.gearoff = gear;
		rider.dooropen = doors;
		Make("Arrow", bike.transform).AddComponent<arrowrotate>();
		game.playercar = bike;
		Make("gameScenario").AddComponent<controlHub>();

		GameObject helicopter = Solid("Helicopter", null, "Heli");
		helicopter.AddComponent<splineMove>().waypoints = new[] { new Vector3(0f, 20f, 0f), new Vector3(0f, 20f, 200f) };
		Solid("HeliZone", null, "Untagged").AddComponent<helicopterstay>();
	}
}
