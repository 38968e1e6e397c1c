/*
 * Drives the example's gameplay scene, build 3, through Game.Open and asserts on what the player
 * would see or save: wheel torques and steer angles, sprites, sounds, prefs, dialogs and the
 * camera. Input goes in through the Scenes mouse, click and drag helpers or by setting
 * Input.touches and Input.mouseHeld, and then Engine.Frame or Engine.Seconds moves time on. Each
 * test starts from cleared saves with Exca0 selected unless it passes other values, so the
 * defaults asserted here are those of empty prefs.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
	[Fact]
	public void Gas_pinned_to_the_right_edge_drives_the_rear_wheels_forward_and_in_reverse()
	{
		Game.Open(3);
		// Pins the Gas pad at screen x 730 through the HUD camera's projection before any input is
		// sent.
		Assert.Equal(730, Game.Get<Camera>("HUD Camera").WorldToScreenPoint(GameObject.Find("Gas").transform.position).x, 2);
		Scenes.Mouse("Gas", true);
		Engine.Frame(5);
		// With cleared saves only the rear wheels are driven: wheel 2 gets 300 and front wheel 0
		// gets none.
		Assert.Equal(300, Game.Wheel(2).motorTorque);
		Assert.Equal(0, Game.Wheel(0).motorTorque);
		// Five held frames are enough to lift the idle sound's pitch above 1.04.
		Assert.True(Game.Level().GetComponent<CarController>().carIdle_audio.pitch > 1.04f);
		Input.mouseHeld = false;
		Engine.Frame();
		Assert.Equal(0, Game.Wheel(2).motorTorque);
		// One click on Gear flips its sprite to Reverse, and the same hold then gives wheel 3 a
		// torque of -300.
		Scenes.Click("Gear");
		Assert.Equal("Reverse", Game.Get<SpriteRenderer>("Gear").sprite.name);
		Scenes.Mouse("Gas", true);
		Engine.Frame();
		Assert.Equal(-300, Game.Wheel(3).motorTorque);
	}

	[Fact]
	public void Four_wheel_drive_from_its_setting_also_drives_the_front_wheels_and_a_second_finger_on_the_brake_cuts_them()
	{
		// The fourwheeldrive pref set to 1 is what puts torque on front wheel 0 here, unlike the
		// rear-only default.
		Game.Open(RuntimePlatform.Android, 3, "Exca0", ("fourwheeldrive", 1));
		Touch gas = Game.Touch("Gas", TouchPhase.Stationary);
		Input.touches = new[] { gas };
		Engine.Frame(45);
		Assert.Equal(300, Game.Wheel(0).motorTorque);
		// The gas touch stays held while a second touch begins on Brake; the front wheel's brake
		// torque becomes 1000 × 0.05 = 50 and its motor torque drops to 0.
		Input.touches = new[] { gas, Game.Touch("Brake", TouchPhase.Began) };
		Engine.Frame();
		Assert.Equal(1000 * 0.05f, Game.Wheel(0).brakeTorque);
		Assert.Equal(0, Game.Wheel(0).motorTorque);
	}

	[Fact]
	public void The_brake_holds_every_wheel_with_its_sound_and_braking_centre_of_mass()
	{
		Game.Open(3);
		CarController car = Game.Level().GetComponent<CarController>();
		Scenes.Mouse("Brake", true);
		Engine.Frame();
		// Each of the four wheels gets the same 50 of brake torque, and the body's centre of mass
		// moves to the braking value.
		for (int i = 0; i < 4; i++) Assert.Equal(1000 * 0.05f, Game.Wheel(i).brakeTorque);
		Assert.Equal(0, Game.Wheel(2).motorTorque);
		Assert.Equal(car.Center_of_Mass_Break, car.rigidbody.centerOfMass);
		Assert.Equal("Brake", Game.Get<AudioSource>("ButtonScript").lastOneShot.name);
	}

	[Fact]
	public void On_a_phone_a_touch_on_the_gas_drives_with_the_engine_sound_and_lifting_releases()
	{
		Game.Open(RuntimePlatform.Android, 3);
		// The touch begins on the first frame and is then marked Stationary to stand for a finger
		// held still; emptying Input.touches lifts it.
		Input.touches = new[] { Game.Touch("Gas", TouchPhase.Began) };
		Engine.Frame();
		Input.touches[0].phase = TouchPhase.Stationary;
		Engine.Frame(5);
		Assert.Equal(300, Game.Wheel(2).motorTorque);
		Assert.True(Game.Level().GetComponent<CarController>().carIdle_audio.pitch > 1.02f);
		Input.touches = new Touch[0];
		Engine.Frame();
		Assert.Equal(0, Game.Wheel(2).motorTorque);
	}

	[Fact]
	public void A_quarter_turn_of_the_wheel_steers_the_front_wheels_and_disks_until_let_go()
	{
		Game.Open(3);
		Scenes.Drag("SteeringWheel", 0, -45, -90);
		Engine.Frame();
		// A drag of 90 degrees gives 90 / 18 = 5 degrees of steer on both front wheels and on the
		// yaw of the disk under Wheel0.
		Assert.Equal(90 / 18f, Game.Wheel(0).steerAngle, 3);
		Assert.Equal(90 / 18f, Game.Wheel(1).steerAngle, 3);
		Assert.Equal(90 / 18f, GameObject.Find("Wheel0/Disk0").transform.localRotation.eulerAngles.y, 2);
		// eulerAngles reports the wheel's turn of -90 degrees as 270.
		Assert.Equal(270, GameObject.Find("SteeringWheel").transform.localRotation.eulerAngles.z, 1);
		Input.mouseHeld = false;
		Engine.Frame(2);
		Assert.Equal(0, Game.Wheel(0).steerAngle);
	}

	[Fact]
	public void The_wheel_stops_at_full_lock_and_no_longer_steers_once_parked()
	{
		Game.Open(3);
		// The drag goes twice round; at the 1/18 ratio that would be 720 / 18 = 40 degrees, so the
		// 30 asserted below is the lock.
		Scenes.Drag("SteeringWheel", 0, -90, -180, -270, 0, -90, -180, -270, 0);
		Engine.Frame();
		Assert.Equal(30, Game.Wheel(0).steerAngle);
		Input.mouseHeld = false;
		Engine.Frame();
		// Once parked, the same quarter turn leaves the steer at 0.
		Game.Park();
		Scenes.Drag("SteeringWheel", 0, -45, -90);
		Engine.Frame();
		Assert.Equal(0, Game.Wheel(0).steerAngle);
	}

	[Fact]
	public void Parking_on_the_spot_swaps_the_pads_for_the_lever_and_a_tap_scoops_one_load()
	{
		Game.Open(3);
		ParkScript park = Game.Level();
		Game.Park();
		// Game.Park leaves the machine 1 unit off the spot on each axis, so an equal x shows it
		// was snapped onto the spot.
		Assert.Equal(GameObject.FindWithTag("Parking").transform.position.x, park.transform.position.x);
		Assert.True(park.rigidbody.isKinematic);
		Assert.False(Game.Shown("Gas"));
		Assert.Equal("Park", Game.Get<AudioSource>("ButtonScript").lastOneShot.name);
		Scenes.Click("JoyStick");
		Assert.Equal("Lever back", Game.Get<SpriteRenderer>("JoyStick").sprite.name);
		Assert.True(park.animation.IsPlaying("Scoop"));
		Assert.True(Game.Shown("Exca0/MidBody/Load0"));
		Assert.Equal(Scenes.Loads + 1, GameObject.Find("Exca0/Pile").transform.localScale.z);
		// At 1.1 s the mid body has swung past 30 degrees of yaw and Load0 has been released to
		// the scene root with its own Rigidbody.
		Engine.Seconds(1.1f);
		Assert.True(park.excMidBody.transform.localRotation.eulerAngles.y > 30);
		Assert.Null(GameObject.Find("Load0").transform.parent);
		Assert.NotNull(GameObject.Find("Load0").GetComponent<Rigidbody>());
		Engine.Seconds(5);
		Assert.Equal("Lever forward", Game.Get<SpriteRenderer>("JoyStick").sprite.name);
		Assert.True(Game.Shown("Refill"));
	}

	[Fact]
	public void The_timer_counts_down_and_running_out_opens_the_failure_dialog_once()
	{
		Game.Open(3);
		Engine.Seconds(1.5f);
		// After 1.5 s the label reads 93 of 95.
		Assert.Equal("93/95", Game.Get<UILabel>("Timer").text);
		// Cutting the time left to 0.05 s runs it out within three frames; hiding the dialog and
		// running three more checks that nothing opens it again.
		Game.Level().timeToCompleteTarget = 0.05f;
		Engine.Frame(3);
		GameObject failed = GameObject.Find("Failed");
		failed.SetActive(false);
		Engine.Frame(3);
		Assert.False(failed.activeSelf);
	}

	[Fact]
	public void Hitting_a_civilian_plays_its_death_stops_it_and_fails_two_seconds_later()
	{
		Game.Open(3);
		GameObject civilian = GameObject.FindWithTag("Civilian");
		// Ten frames pass before the machine is moved onto the civilian, and the overlap on the
		// next frame starts the death clip.
		Engine.Frame(10);
		GameObject.Find("Excavator/Exca0").transform.position = civilian.transform.position;
		Engine.Frame();
		Vector3 at = civilian.transform.position;
		Assert.True(civilian.animation.IsPlaying("Death"));
		// At 1.9 s the civilian has not moved and Failed is still hidden; by 2.1 s the dialog is
		// up.
		Engine.Seconds(1.9f);
		Assert.Equal(at.x, civilian.transform.position.x);
		Assert.False(Game.Shown("Failed"));
		Engine.Seconds(0.2f);
		Assert.True(Game.Shown("Failed"));
	}

	[Fact]
	public void Park2_wins_at_once_and_a_success_opens_the_next_level_and_pays_without_closing_any()
	{
		// Cash of 100 becomes 600 on the win, so one success pays 500; calling Dia_Success again
		// pays another 500, to 1100, while OpenLevels stays at 5 rather than falling back to 2.
		Game.Open(3, "Exca0", ("cash", 100));
		// Renaming the spot's Park child to Park2 is what makes parking win at once.
		GameObject.Find("Parking/Park").name = "Park2";
		Game.Park();
		Assert.True(Game.Shown("Success"));
		Assert.Equal(2, PlayerPrefs.GetInt("OpenLevels"));
		Assert.Equal(600, PlayerPrefs.GetInt("cash"));
		PlayerPrefs.SetInt("OpenLevels", 5);
		Game.Get<ButtonScript>("ButtonScript").Dia_Success();
		Assert.Equal(5, PlayerPrefs.GetInt("OpenLevels"));
		Assert.Equal(1100, PlayerPrefs.GetInt("cash"));
	}

	[Fact]
	public void Pause_freezes_the_countdown_and_holds_the_wheels_and_resume_frees_both()
	{
		Game.Open(3);
		ParkScript park = Game.Level();
		Scenes.Click("Pause");
		// The time left is read right after pausing and must not move over 30 frames, while wheel
		// 3 is held with 900 of brake torque; Resume clears the brake and the time runs again.
		float left = park.timeToCompleteTarget;
		Engine.Frame(30);
		Assert.Equal(left, park.timeToCompleteTarget);
		Assert.True(ParkScript.isGamePaused);
		Assert.True(Game.Shown("PauseMenu"));
		Assert.Equal(900, Game.Wheel(3).brakeTorque);
		Scenes.Click("Resume");
		Assert.Equal(0, Game.Wheel(3).brakeTorque);
		Assert.True(park.timeToCompleteTarget < left);
		Assert.False(Game.Shown("PauseMenu"));
		Scenes.Click("Pause");
		// MainMenu loads scene 0 and leaves Time.timeScale at 1.
		Scenes.Click("MainMenu");
		Assert.Equal(0, Application.loadedLevel);
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void A_failure_shows_the_failure_dialog_saves_nothing_and_restart_reloads_the_level()
	{
		Game.Open(3);
		Game.Get<ButtonScript>("ButtonScript").Dia_Failed();
		Assert.True(Game.Shown("Failed"));
		// Both read 0 because Open cleared the saves and a failure writes neither.
		Assert.Equal(0, PlayerPrefs.GetInt("OpenLevels"));
		Assert.Equal(0, PlayerPrefs.GetInt("cash"));
		Scenes.Click("Restart");
		Assert.Equal(3, Application.loadedLevel);
		Assert.False(Game.Shown("Failed"));
	}

	[Fact]
	public void Return_flips_each_pause_menu_button()
	{
		Game.Open(3);
		PauseMenuToggle toggle = Game.Get<PauseMenuToggle>("ButtonScript");
		// A single Return press hides every button in allButtons.
		Input.keysDown.Add(KeyCode.Return);
		Engine.Frame();
		Assert.All(toggle.allButtons, b => Assert.False(b.activeSelf));
	}

	[Fact]
	public void The_camera_follows_the_selected_machine_from_behind_and_spawns_the_ad_object()
	{
		Game.Open(3, "Exca1");
		Assert.False(Game.Shown("Excavator/Exca0"));
		Assert.True(Game.Shown("Chartboost(Clone)"));
		// After 5 s the main camera matches the Chase point's x and sits 5 units above it and
		// 14.89 units behind it on z.
		Engine.Seconds(5);
		Vector3 chase = GameObject.Find("Exca1/Chase").transform.position, cam = GameObject.Find("Main Camera").transform.position;
		Assert.Equal(chase.x, cam.x, 2);
		Assert.Equal(chase.y + 5, cam.y, 2);
		Assert.Equal(chase.z - 14.89f, cam.z, 2);
	}

	[Fact]
	public void The_arrow_points_at_the_parking_spot()
	{
		Game.Open(3);
		Transform arrow = GameObject.Find("Arrow").transform;
		// The arrow's forward vector must match the unit vector toward the Parking object to three
		// places on each axis.
		Vector3 toSpot = (GameObject.FindWithTag("Parking").transform.position - arrow.position).normalized, pointing = arrow.rotation * Vector3.forward;
		for (int i = 0; i < 3; i++) Assert.Equal(toSpot[i], pointing[i], 3);
	}
}
