// The example host: plays the Unity editor's part for the scripts in src/ (builds the scenes, runs the frames, turns typed commands into clicks).
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Host
{
	const int LevelCount = 5;
	/// <summary>
	/// One price per vehicle: the showroom arrays take their length from it, so it also fixes the
	/// vehicle count at five.
	/// </summary>
	static readonly int[] prices = { 0, 100, 200, 300, 400 };

	public static void Main ()
	{
		Start ();
		string line;
		// Quit is tested before each read, so after a command sets Engine.quit no further line is
		// read.
		while (!Engine.quit && (line = Console.ReadLine ()) != null)
			Command (line);
	}

	/// <summary>Registers the scenes (the build settings) and loads the first one, with empty PlayerPrefs.</summary>
	public static void Start ()
	{
		// Every Start begins from empty prefs, which the tests rely on when they call Start again
		// within one case.
		PlayerPrefs.DeleteAll ();
		Engine.quit = false;
		// Each entry builds a scene into the freshly emptied object list; Application.LoadLevel
		// and LoadSceneAsync refuse names missing from this table.
		Engine.scenes ["Splash"] = () => Make ("Splash").AddComponent<SplashController> ();
		Engine.scenes ["Mianmenu"] = Mianmenu;
		for (int n = 1; n <= LevelCount; n++)
			Engine.scenes ["Level" + n] = Level;
		Engine.scenes ["Game Over"] = () => { };
		Engine.scenes ["Level Complete"] = () => { };
		// Runs the Splash builder at once, then Awake and OnEnable of its active scripts; their
		// Start waits for the first frame.
		Engine.LoadScene ("Splash");
	}

	/// <summary>
	/// The first word picks the action, the rest are its arguments, and any other first word is
	/// clicked as Type.Method; "wait 0.5" runs Math.Round(0.5 * 60) = 30 frames.
	/// </summary>
	public static void Command (string line)
	{
		string[] words = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
			return;
		// A missing word, a bad number or key, an unknown method or an exception inside a script
		// becomes one Error line instead of ending the session.
		try {
			switch (words [0]) {
			case "wait":
				Engine.Run (float.Parse (words [1], CultureInfo.InvariantCulture));
				break;
			case "key":
				// The key is held for one frame only, as Frame clears Input.keys at its end.
				Input.keys.Add (Enum.Parse<KeyCode> (words [1]));
				Engine.Frame ();
				break;
			case "drag":
				EventTrigger area = UnityEngine.Object.FindObjectOfType<EventTrigger> ();
				if (!area) {
					Console.WriteLine ("Error: no drag area in this scene");
					break;
				}
				// Order matters: the Drag listeners run first, the frame then lets Update read
				// these axes, and Frame clears them before EndDrag fires.
				Input.axes ["Mouse X"] = float.Parse (words [1], CultureInfo.InvariantCulture);
				Input.axes ["Mouse Y"] = float.Parse (words [2], CultureInfo.InvariantCulture);
				Drag (area, EventTriggerType.Drag);
				Engine.Frame ();
				Drag (area, EventTriggerType.EndDrag);
				break;
			case "enter":
				// FindWithTag returns the first active match, so once a collected point is hidden,
				// the next enter of that tag hits another one.
				GameObject other = GameObject.FindWithTag (words [1]);
				if (!other || !GameObject.FindWithTag ("Player"))
					Console.WriteLine ("Error: no player, or no active object tagged " + words [1]);
				else
					GameObject.FindWithTag ("Player").SendMessage ("OnTriggerEnter", other.GetComponent<Collider> ());
				break;
			case "show":
				// Each active object in creation order as its slash path, plus a Text's content in
				// quotes and a Slider's value; the tests match on this format.
				foreach (GameObject g in Engine.objects.Where (g => g.activeInHierarchy))
					Console.WriteLine (Path (g) + (g.GetComponent<Text> () ? " \"" + g.GetComponent<Text> ().text + "\"" : "") + (g.GetComponent<Slider> () ? " " + g.GetComponent<Slider> ().value : ""));
				break;
			case "prefs":
				foreach (var pref in PlayerPrefs.values)
					Console.WriteLine (pref.Key + " = " + pref.Value);
				break;
			default:
				Click (words [0], words.Skip (1).ToArray ());
				break;
			}
		} catch (Exception e) {
			// Reflection wraps a script's exception in a TargetInvocationException, so the inner
			// message is the script's own.
			Console.WriteLine ("Error: " + (e.InnerException ?? e).Message);
		}
	}

	/// <summary>Type.Method [arg]: calls that public method on the active component of that type.</summary>
	static void Click (string command, object[] args)
	{
		string[] parts = command.Split ('.');
		// Matched by simple name among the MonoBehaviour subclasses of the scripts' assembly; the
		// first match wins.
		Type type = typeof (SplashController).Assembly.GetTypes ().FirstOrDefault (t => t.Name == parts [0] && typeof (MonoBehaviour).IsAssignableFrom (t));
		// FindObjectOfType sees only active objects, so a script whose object is hidden gives the
		// error below.
		UnityEngine.Object target = type == null ? null : UnityEngine.Object.FindObjectOfType (type);
		if (!target)
			Console.WriteLine ("Error: no active " + parts [0] + " in this scene");
		else
			type.GetMethod (parts [1]).Invoke (target, args.Length == 0 ? null : args);
	}

	static void Drag (EventTrigger area, EventTriggerType type)
	{
		foreach (EventTrigger.Entry entry in area.triggers.Where (e => e.eventID == type))
			entry.callback.Invoke (new PointerEventData ());
	}

	static string Path (GameObject g) => g.transform.parent ? Path (g.transform.parent.gameObject) + "/" + g.name : g.name;

	static GameObject Make (string name, GameObject parent = null, bool active = true, string tag = "Untagged")
	{
		GameObject g = new GameObject (name) { tag = tag };
		if (parent)
			g.transform.parent = parent.transform;
		g.SetActive (active);
		return g;
	}

	/// <summary>An object for a menu script, with the AudioSource its click sounds play on.</summary>
	static T Script<T> (string name, bool active = false) where T : MonoBehaviour, new ()
	{
		GameObject g = Make (name, active: active);
		g.AddComponent<AudioSource> ();
		return g.AddComponent<T> ();
	}

	static Text Label (string name, GameObject parent)
	{
		Text text = Make (name, parent).AddComponent<Text> ();
		text.text = "";
		return text;
	}

	/// <summary>
	/// Builds the main menu: a hidden loading group with bar and wheel, the main menu panel shown
	/// and the vehicle, mode and level panels hidden, and the scripts wired to each other's panels
	/// and objects. Only MainMenu's object starts active, so Click reaches the other scripts only
	/// once their objects are shown.
	/// </summary>
	static void Mianmenu ()
	{
		Make ("Main Camera", tag: "MainCamera").AddComponent<Camera> ();
		GameObject loading = Make ("Loading", active: false);
		Slider bar = Make ("LoadingBar", loading).AddComponent<Slider> ();
		bar.maxValue = 100;
		Make ("Wheel", loading).AddComponent<RotatreCirclealongz> ();
		GameObject menuPanel = Make ("MainMenuPanel");
		GameObject vehiclePanel = Make ("VehiclePanel", active: false);
		GameObject modePanel = Make ("ModePanel", active: false);
		MainMenu menu = Script<MainMenu> ("MainMenu", true);
		VehicleSelection shop = Script<VehicleSelection> ("VehicleSelection");
		ModeSelection mode = Script<ModeSelection> ("ModeSelection");

		menu.Loading = loading;
		menu.loadingbar = bar;
		menu.MainMenupanel = menuPanel;
		menu.mainmenuscript = menu.gameObject;
		menu.VehicleSelction = vehiclePanel;
		menu.vehicleselectionscript = shop.gameObject;
		menu.RateUsDialog = Make ("RateUsDialog", menuPanel, false);
		menu.exitdialoge = Make ("ExitDialog", menuPanel, false);

		shop.totalEarningTxt = Label ("TotalEarning", vehiclePanel);
		shop.vehiclepricetxt = Label ("Price", vehiclePanel);
		shop.lockedImage = Make ("Locked", vehiclePanel, false);
		shop.leftButton = Make ("Left", vehiclePanel);
		shop.rightButton = Make ("Right", vehiclePanel);
		shop.buyBtn = Make ("Buy", vehiclePanel, false);
		shop.backbutton = Make ("Back", vehiclePanel);
		shop.unlockDialog = Make ("UnlockDialog", vehiclePanel, false);
		shop.insuficientCash = Make ("InsufficientCash", vehiclePanel, false);
		shop.FreeCashAd = Make ("FreeCashAd", vehiclePanel, false);
		shop.rewardedsucceded = Make ("RewardedSucceeded", vehiclePanel, false);
		shop.rewardedfailed = Make ("RewardedFailed", vehiclePanel, false);
		shop.unlockAll = Make ("UnlockAll", vehiclePanel);
		shop.purchaseComplete = Make ("PurchaseComplete", vehiclePanel, false);
		shop.purchasefail = Make ("PurchaseFail", vehiclePanel, false);
		shop.vehicleList = new GameObject [prices.Length];
		shop.vehicles = new GameObject [prices.Length];
		for (int i = 0; i < prices.Length; i++) {
			shop.vehicleList [i] = Make ("Vehicle" + (i + 1), active: false);
			// Vehicles stand 6 units apart on x, so the fifth is at x = 24.
			shop.vehicleList [i].transform.position = new Vector3 (i * 6, 0, 0);
			shop.vehicles [i] = Make ("Body", shop.vehicleList [i]);
		}
		shop.vehicleprice = prices;
		shop.Vehicle2Price = prices [1];
		shop.Vehicle3Price = prices [2];
		shop.Vehicle4Price = prices [3];
		shop.Vehicle5Price = prices [4];
		shop.cameraOffset = new Vector3 (0, 1.5f, -4);
		shop.loading = loading;
		shop.loadingbar = bar;
		shop.vehcicleselectionPanel = vehiclePanel;
		shop.vehicleSelectionScript = shop.gameObject;
		shop.mainMenuPanel = menuPanel;
		shop.mainMenuScript = menu.gameObject;
		shop.LevelSelectionPanel = modePanel;
		shop.LevelSelectionScript = mode.gameObject;

		mode.loading = loading;
		mode.loader = bar;
		mode.msp = modePanel;
		mode.mss = mode.gameObject;
		mode.vsp = vehiclePanel;
		mode.vss = shop.gameObject;
		(mode.lspt, mode.lsst) = LevelPanel ("TimeLevels", mode);
		(mode.lsps, mode.lsss) = LevelPanel ("ScoreLevels", mode);
	}

	/// <summary>A level panel: a button per level whose child 0 is its lock icon, a lock dialog, and the script that runs them.</summary>
	static (GameObject, GameObject) LevelPanel (string name, ModeSelection mode)
	{
		GameObject panel = Make (name, active: false);
		LevelselectionScore levels = Script<LevelselectionScore> (name + "Selection");
		levels.levelButton = new Button [LevelCount];
		for (int i = 0; i < LevelCount; i++) {
			levels.levelButton [i] = Make ("Level" + (i + 1), panel).AddComponent<Button> ();
			// Lock is the button's first child, so GetChild(0) returns it.
			Make ("Lock", levels.levelButton [i].gameObject);
		}
		levels.lockDialog = Make ("LockDialog", panel, false);
		levels.lockDialogOkButton = Make ("OK", levels.lockDialog);
		levels.backButton = Make ("Back", panel);
		levels.loading = mode.loading;
		levels.loadingbar = mode.loader;
		levels.levelSelectionPanel = panel;
		levels.levelSelectionScript = levels.gameObject;
		levels.MSPanel = mode.msp;
		levels.MSScript = mode.mss;
		return (panel, levels.gameObject);
	}

	/// <summary>
	/// Every level scene is built alike: the player with its scoring scripts, a manager whose
	/// scoress is 5 (the tests win with five points and lose with four), a point spawner, end and
	/// game-over colliders, an orbit camera and a drag area.
	/// </summary>
	static void Level ()
	{
		GameObject player = Make ("Player", tag: "Player");
		player.AddComponent<Collider> ();
		player.AddComponent<LookAtCheckPoint> ();
		player.AddComponent<GetPoints> ();

		FreeModeGameManager manager = Make ("GameManager").AddComponent<FreeModeGameManager> ();
		manager.scoress = 5;
		manager.controls = Make ("Controls");
		manager.Loader = Make ("Loader");
		Make ("Status", manager.Loader);
		Make ("Wheel", manager.Loader, false).AddComponent<RotatreCirclealongz> ();

		SpawnObjects spawner = Make ("Spawner").AddComponent<SpawnObjects> ();
		// Spawner at z = 30 with a 20 by 20 box; the tests find its 11 points within x -10 to 10
		// and z 20 to 40.
		spawner.transform.position = new Vector3 (0, 0, 30);
		spawner.size = 20;
		spawner.objectsize = new Vector3 (20, 0, 20);
		spawner.maxprefab = 10;
		spawner.obj = new [] { Point ("Coin"), Point ("Star") };

		Make ("EndPoint", tag: "EndPoint").AddComponent<Collider> ();
		Make ("GameOver", tag: "GameOver").AddComponent<Collider> ();

		GameObject camera = Make ("Main Camera", tag: "MainCamera");
		// At (0, 3.4, -9.4) the camera is sqrt(3.4² + 9.4²) ≈ 10 units from the player at the
		// origin, the distance the drag test expects it to keep.
		camera.transform.position = new Vector3 (0, 3.4f, -9.4f);
		camera.transform.rotation = Quaternion.Euler (20, 0, 0);
		camera.AddComponent<Camera> ();
		camera.AddComponent<MouseOrbitScript> ().target = player.transform;
		Make ("DragArea").AddComponent<EventTrigger> ();
	}

	static GameObject Point (string name)
	{
		// A template stays out of the scene, so it neither runs nor shows and only serves as an
		// original to copy.
		GameObject point = Engine.Template (name);
		point.tag = "Point";
		point.AddComponent<Collider> ();
		point.AddComponent<Renderer> ().bounds.size = new Vector3 (1, 1, 1);
		return point;
	}
}
