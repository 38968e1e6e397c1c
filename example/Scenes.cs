// The host's part, which Unity's editor and player would do: the game's scenes in build order,
// each built in code from the game's own scripts with the fields that the scene sets, and the
// mouse as a player would use it.
using System;
using UnityEngine;

/// <summary>
/// Builds each scene in code and moves the mouse as a player would.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Sets the number of loads in a level. It gives ParkScript.howManyTimes, the count of load
	/// objects, the pile's length and how often Program taps the lever.
	/// </summary>
	public const int Loads = 3;
	static readonly Color Locked = new Color(0.5f, 0.5f, 0.5f);

	/// <summary>
	/// Each entry's array index is the build index that Application.LoadLevel takes: 0 is the main
	/// menu, 1 vehicle selection, 2 level selection, and 3 to 5 the levels. LevelMenu, and
	/// ButtonScript's Next button and level unlock, rely on the levels starting at 3 and following
	/// in order.
	/// </summary>
	public static readonly (string name, Action build)[] All = {
		("MainMenu", MainMenu), ("VehicleSelection", VehicleSelection), ("LevelSelection", LevelMenu),
		("Level1", Level), ("Level2", Level), ("Level3", Level) };

	/// <summary>An object under a parent at a local position; a button gets a box collider.</summary>
	public static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool button = false)
	{
		GameObject g = new GameObject(name);
		// The parent is set before the local position because the parent setter keeps the world
		// pose; set the other way round, the local coordinates would be shifted.
		if (parent) g.transform.parent = parent.transform;
		g.transform.localPosition = new Vector3(x, y, z);
		// A button gets a box collider because the scripts' raycasts tell what was pressed by the
		// collider's name.
		if (button) g.AddComponent<BoxCollider>();
		return g;
	}

	/// <summary>Puts the mouse over the named object, as the camera it hangs under sees it, this many pixels off.</summary>
	public static void Mouse(string name, bool held, float dx = 0, float dy = 0)
	{
		Transform t = GameObject.Find(name).transform;
		// Only the camera on the object's root is used, so the named object must hang under a
		// camera. World objects such as Parking have no camera at their root, so they can't be
		// targeted.
		Input.mousePosition = t.root.camera.WorldToScreenPoint(t.position) + new Vector3(dx, dy, 0);
		Input.mouseHeld = held;
	}

	public static void Click(string name)
	{
		// The press lasts one frame, so scripts see GetMouseButtonDown there, and the release
		// frame gives GetMouseButtonUp. If the mouse is already held when this starts, the press
		// frame has no down edge.
		Mouse(name, true);
		Engine.Frame();
		Input.mouseHeld = false;
		Engine.Frame();
	}

	/// <summary>Holds the mouse down on the named object and drags it round its centre through these angles, a frame each.</summary>
	public static void Drag(string name, params float[] degrees)
	{
		foreach (float d in degrees)
		{
			// The pointer sits 50 pixels from the centre at angle d, counted anticlockwise from
			// the screen's x axis. So 0, -30, -60, -90 sweep a quarter turn clockwise and end 50
			// pixels below the centre. Rotation sums each frame's change, so the first angle only
			// sets where the grab starts.
			Mouse(name, true, 50 * (float)Math.Cos(d * Math.PI / 180), 50 * (float)Math.Sin(d * Math.PI / 180));
			Engine.Frame();
		}
	}

	/// <summary>
	/// Each scene's UI hangs under this camera, so Mouse finds it as the buttons' root.
	/// </summary>
	static Camera View(string name, float y)
	{
		return Make(name, null, 0, y).AddComponent<Camera>();
	}

	static void MainMenu()
	{
		View("Camera", 0);
		Forever music = Make("Music").AddComponent<Forever>();
		music.mainMenuClip = new AudioClip { name = "Menu music" };
		music.gamePlayClip = new AudioClip { name = "Gameplay music" };
	}

	static void VehicleSelection()
	{
		Camera cam = View("Camera", 0);
		GameObject ui = cam.gameObject, machines = Make("Machines", ui, 0, 0, 20);
		GunSelection shop = Make("GunSelection", ui).AddComponent<GunSelection>();
		shop.gameObject.AddComponent<AudioSource>();
		shop.cam = cam;
		shop.txTotalSocre = Make("Cash", ui, 0, 4, 10).AddComponent<UILabel>();
		// These are named like the machines Level builds, because the level's scripts look up
		// Excavator/ plus the saved SelectedTractor.
		shop.Guns = new[] { Make("Exca0", machines), Make("Exca1", machines) };
		shop.gunObj = machines;
		shop.Locked = Make("Lock", ui, 0, 0, 15);
		shop.left = Make("Left", ui, -6, 0, 10, true);
		shop.right = Make("Right", ui, 6, 0, 10, true);
		shop.Select = Make("Select", ui, 0, -3, 10, true);
		shop.buyButton = Make("Buy", ui, 3, -3, 10, true);
		shop.backButton = Make("Back", ui, -6, 4, 10, true);
		shop.loading = Make("Loading", ui, 0, 0, 5);
		shop.loading.SetActive(false);
		shop.buttonClick = new AudioClip { name = "Click" };
	}

	static void LevelMenu()
	{
		Camera cam = View("Camera", 0);
		GameObject ui = cam.gameObject;
		LevelSelection menu = Make("LevelSelection", ui).AddComponent<LevelSelection>();
		menu.cam = cam;
		menu.backButton = Make("Back", ui, -6, 4, 10, true);
		menu.loading = Make("Loading", ui, 0, 0, 5);
		menu.allLevels = Make("Levels", ui, 0, 0, 10);
		// Makes one button per level scene from All[3] on: three buttons named Level1 to Level3,
		// at x -3, 0 and 3.
		menu.levels = new GameObject[All.Length - 3];
		for (int i = 0; i < menu.levels.Length; i++)
		{
			GameObject level = menu.levels[i] = Make(All[i + 3].name, menu.allLevels, 3 * i - 3, 0, 0, true);
			// Each button starts locked, with its collider off and both the button and its number
			// grey.
			level.GetComponent<BoxCollider>().enabled = false;
			level.AddComponent<UISprite>().color = Locked;
			Make("Number", level).AddComponent<UISprite>().color = Locked;
		}
	}

	static GameObject Dialog(string name, GameObject ui, params string[] buttons)
	{
		GameObject dialog = Make(name, ui, 0, 0, 5);
		// The buttons sit in a row one unit down at x -2, 0 and 2, as children in the order given.
		// The dialog starts hidden.
		for (int i = 0; i < buttons.Length; i++) Make(buttons[i], dialog, 2 * i - 2, -1, 0, true);
		dialog.SetActive(false);
		return dialog;
	}

	static void Level()
	{
		// The HUD camera sits 1000 units above the world, so its buttons hang far from the level's
		// own objects.
		Camera hud = View("HUD Camera", 1000);
		GameObject ui = hud.gameObject;
		GameObject gas = Make("Gas", ui, 5, -3, 10, true), brake = Make("Brake", ui, 3, -3, 10, true), horn = Make("Horn", ui, -2, -3, 10, true);
		GameObject gear = Make("Gear", ui, 5, 0, 10, true), joyStick = Make("JoyStick", ui, 5, 2, 10, true), timer = Make("Timer", ui, 0, 4, 10);
		Sprite gearForward = new Sprite { name = "Forward" }, gearReverse = new Sprite { name = "Reverse" };
		Sprite joyForward = new Sprite { name = "Lever forward" }, joyReverse = new Sprite { name = "Lever back" };
		gear.AddComponent<SpriteRenderer>().sprite = gearForward;
		joyStick.AddComponent<SpriteRenderer>().sprite = joyForward;
		timer.AddComponent<UILabel>();
		GameObject wheel = Make("SteeringWheel", ui, -5, -2, 10, true);
		// The collider is enlarged to 3 by 3 because Rotation only takes hold when the press hits
		// this collider, and Drag presses 50 pixels off centre.
		wheel.GetComponent<BoxCollider>().size = new Vector3(3, 3, 1);
		wheel.AddComponent<Rotation>().cam = hud;
		GameObject refill = Make("Refill", ui, 0, 2, 10);
		refill.AddComponent<TextMesh>().text = "Fill again";
		refill.AddComponent<DeactiveTimer>();
		refill.SetActive(false);

		GameObject hudScript = Make("ButtonScript", ui);
		hudScript.tag = "buttonscript";
		hudScript.AddComponent<AudioSource>();
		ButtonScript buttons = hudScript.AddComponent<ButtonScript>();
		buttons.cam = hud;
		// ButtonScript.SoundPlay plays sounds by index, so this order fixes the numbers: 0 Click,
		// 1 Park, 2 Success, 3 Failed, 4 Lever, 5 Brake.
		buttons.sounds = Array.ConvertAll(new[] { "Click", "Park", "Success", "Failed", "Lever", "Brake" }, n => new AudioClip { name = n });
		buttons.successDialog = Dialog("Success", ui, "Next", "Restart", "MainMenu");
		buttons.failedDialog = Dialog("Failed", ui, "Restart", "MainMenu");
		buttons.pauseMenu = Dialog("PauseMenu", ui, "Resume", "Restart", "MainMenu");
		PauseMenuToggle toggle = hudScript.AddComponent<PauseMenuToggle>();
		toggle.pause = Make("Pause", ui, 7, 4, 10, true);
		// The child indexes follow the order Dialog was given: the pause menu holds Resume,
		// Restart and MainMenu, and the success dialog's first child is Next.
		toggle.resume = buttons.pauseMenu.transform.GetChild(0).gameObject;
		toggle.restart = buttons.pauseMenu.transform.GetChild(1).gameObject;
		toggle.mainmenu = buttons.pauseMenu.transform.GetChild(2).gameObject;
		toggle.nextbtn = buttons.successDialog.transform.GetChild(0).gameObject;

		// The parking spot is 40 units ahead and tagged so FindWithTag finds it. Its Park child is
		// a flat 4 by 6 pad half a unit below it.
		GameObject spot = Make("Parking", null, 0, 0, 40);
		spot.tag = "Parking";
		Make("Park", spot, 0, -0.5f, 0, true).GetComponent<BoxCollider>().size = new Vector3(4, 0.2f, 6);
		GameObject excavator = Make("Excavator");
		// Builds one drivable machine under Excavator, x units along. Both machines are built in
		// every level, and the scripts pick the one whose name was saved as SelectedTractor.
		GameObject Machine(string name, float x)
		{
			GameObject car = Make(name, excavator, x, 1, 0, true);
			car.GetComponent<BoxCollider>().size = new Vector3(3, 1.5f, 5);
			CarController drive = car.AddComponent<CarController>();
			// car.rigidbody is read right after CarController is added, but nothing here adds a
			// Rigidbody. It has to come from a RequireComponent on CarController, which
			// AddComponent honours.
			car.rigidbody.mass = 1000;
			drive.enginePower = 500;
			drive.Center_of_Mass = new Vector3(0, -0.5f, 0);
			drive.Center_of_Mass_Break = new Vector3(0, -0.8f, 0.5f);
			drive.hcamera = hud;
			drive.GasPad = gas;
			drive.BreakPad = brake;
			drive.GearPad = gear;
			drive.JoyStick = joyStick;
			drive.hornButton = horn;
			drive.gearForward = gearForward;
			drive.gearReverse = gearReverse;
			drive.wheels = new Transform[4];
			drive.tyre = new Transform[4];
			for (int i = 0; i < 4; i++)
			{
				// Even indexes go left (x -1.5) and odd ones right (x 1.5); indexes below 2 go to
				// the front (z 1.5). So 0 is front-left, 1 front-right, 2 rear-left and 3
				// rear-right.
				GameObject w = Make("Wheel" + i, car, i % 2 == 0 ? -1.5f : 1.5f, -0.5f, i < 2 ? 1.5f : -1.5f);
				w.AddComponent<WheelCollider>();
				drive.wheels[i] = w.transform;
				drive.tyre[i] = Make("Tyre" + i, w).transform;
			}
			// Disks go on the front wheels only, 0 and 1.
			drive.frdisks = new[] { Make("Disk0", drive.wheels[0].gameObject).transform, Make("Disk1", drive.wheels[1].gameObject).transform };
			GameObject body = Make("MidBody", car, 0, 1, 0), pile = Make("Pile", car, 3, -0.5f, 3);
			// The pile is stretched along z to Loads + 2 = 5.
			pile.transform.localScale = new Vector3(2, 1, Loads + 2);
			GameObject[] loads = new GameObject[Loads];
			for (int i = 0; i < Loads; i++)
			{
				// Makes one hidden load object per load, three in all.
				loads[i] = Make("Load" + i, body, 0, 0.5f, 3);
				loads[i].SetActive(false);
			}
			Make("Chase", car, 0, 2, -2);
			// Animation plays a clip for its length in scaled time, so a scoop lasts two seconds
			// and stays playing while time is paused.
			AnimationClip scoop = new AnimationClip { name = "Scoop", length = 2 };
			car.AddComponent<Animation>().AddClip(scoop, scoop.name);
			ParkScript park = car.AddComponent<ParkScript>();
			park.howManyTimes = Loads;
			park.cam = hud;
			park.exc = car;
			park.excMidBody = body;
			park.time = timer;
			park.excAnimation = scoop;
			park.fillAgainTextMesh = refill;
			park.joyStick = joyStick;
			park.joyStickForward = joyForward;
			park.joyStickReverse = joyReverse;
			park.excMoveObject = new[] { pile };
			park.excMouthObject = loads;
			return car;
		}
		// Exca0 sits at x 0 and Exca1 four units to its right.
		GameObject[] machines = { Machine("Exca0", 0), Machine("Exca1", 4) };

		GameObject main = Make("Main Camera", null, 0, 5, -15);
		main.AddComponent<Camera>();
		main.AddComponent<SmoothFollow>().VehParent = machines;
		Make("Arrow", null, -3, 4, 0).AddComponent<TargetPod>();
		GameObject civilian = Make("Civilian", null, 8, 1, 20, true);
		civilian.tag = "Civilian";
		civilian.AddComponent<Animation>().AddClip(new AnimationClip { name = "Death", length = 1 }, "Death");
		// The civilian starts at x 8 and gets two waypoints at z 20, at x 12 and x 8.
		civilian.AddComponent<hoMove>().waypoints = new[] { Make("Waypoint", null, 12, 1, 20).transform, Make("Waypoint", null, 8, 1, 20).transform };
	}
}
