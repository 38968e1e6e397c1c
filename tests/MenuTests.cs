/*
 * Covers the menu scenes, builds 0 to 2, and the Utils helpers: screen scaling, a whole session
 * run from the assembly's entry point, the music object kept across loads, buying and choosing a
 * machine, and the level grid.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class MenuTests
{
	[Fact]
	public void Utils_scales_design_points_to_the_screen_and_reads_the_back_key()
	{
		Game.Empty();
		// At 1600 by 960 both factors come out as 2: 400 → 800 and 240 → 480.
		Screen.width = 1600;
		Screen.height = 960;
		Assert.Equal(800, Utils.getX(400));
		Assert.Equal(480, Utils.getY(240));
		// The back key reads true only once Escape is among this frame's keys.
		Assert.False(new Utils().isBackKeyPressed());
		Input.keysDown.Add(KeyCode.Escape);
		Assert.True(new Utils().isBackKeyPressed());
	}

	[Fact]
	public void Session_from_vehicle_selection_to_the_success_dialog_opens_level_two()
	{
		PlayerPrefs.DeleteAll();
		// Runs the assembly's entry point with no arguments over cleared saves; one win leaves
		// OpenLevels 2 and cash 500, and the session ends on build 4.
		typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] });
		Assert.Equal(2, PlayerPrefs.GetInt("OpenLevels"));
		Assert.Equal(500, PlayerPrefs.GetInt("cash"));
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void One_music_player_plays_the_menu_clip_then_the_gameplay_clip_from_scene_two()
	{
		Game.Open(0);
		// The same Forever instance must outlive three loads, switching to the gameplay clip at
		// scene 2 and back to the menu clip at scene 0.
		Forever music = Forever.instance;
		Assert.Equal("Menu music", music.audio.clip.name);
		Assert.True(music.audio.isPlaying);
		Application.LoadLevel(1);
		Engine.Frame(2);
		Assert.Equal("Menu music", music.audio.clip.name);
		Application.LoadLevel(2);
		Engine.Frame(2);
		Assert.Equal("Gameplay music", music.audio.clip.name);
		Application.LoadLevel(0);
		Engine.Frame(2);
		Assert.Same(music, Forever.instance);
		Assert.True(music);
		Assert.Equal("Menu music", music.audio.clip.name);
	}

	[Fact]
	public void Vehicle_selection_shows_cash_and_keeps_the_second_machine_locked_at_its_price()
	{
		// With 750 cash, Buy leaves the lock up and Select stays on scene 1, while 751 in the next
		// test unlocks it, so buying needs more than 750.
		Game.Open(1, "", ("cash", 750));
		Assert.Equal("Cash = 750$", Game.Get<UILabel>("Cash").text);
		Assert.False(Game.Shown("Exca1"));
		Assert.False(Game.Shown("Lock"));
		// Right swaps the shown machine and saves Exca1 as SelectedTractor; Left saves Exca0
		// again.
		Scenes.Click("Right");
		Assert.True(Game.Shown("Exca1"));
		Assert.False(Game.Shown("Exca0"));
		Assert.Equal("Exca1", PlayerPrefs.GetString("SelectedTractor"));
		Assert.True(Game.Shown("Lock"));
		Scenes.Click("Buy");
		Scenes.Click("Select");
		Assert.Equal(1, Application.loadedLevel);
		Assert.True(Game.Shown("Lock"));
		Scenes.Click("Left");
		Assert.Equal("Exca0", PlayerPrefs.GetString("SelectedTractor"));
		Scenes.Click("Back");
		Assert.Equal(0, Application.loadedLevel);
	}

	[Fact]
	public void Buying_with_enough_cash_unlocks_the_machine_and_select_loads_level_selection()
	{
		Game.Open(1, "", ("cash", 751));
		Scenes.Click("Right");
		Scenes.Click("Buy");
		Assert.False(Game.Shown("Lock"));
		Assert.False(Game.Shown("Buy"));
		Scenes.Click("Select");
		Assert.Equal(2, Application.loadedLevel);
	}

	[Fact]
	public void Level_selection_asks_for_an_ad_opens_saved_levels_and_loads_a_clicked_one()
	{
		// Console output is captured so the ad calls logged as "ads: load" and "ads: show" can be
		// read.
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		Game.Open(2, "Exca0", ("OpenLevels", 2));
		Assert.Contains("ads: load " + MoPubAds._interstitialOnSelectionId, log.ToString());
		Assert.Contains("ads: show " + MoPubAds._interstitialOnSelectionId, log.ToString());
		Assert.Equal(Color.white, Game.Get<UISprite>("Level2").color);
		Assert.Equal(Color.white, Game.Get<UISprite>("Level2/Number").color);
		Assert.NotEqual(Color.white, Game.Get<UISprite>("Level3").color);
		// A locked level does nothing, and Level2 loads build 4, so level n is build n + 2 and
		// gameplay scene 3 is level 1.
		Scenes.Click("Level3");
		Assert.Equal(2, Application.loadedLevel);
		Scenes.Click("Level2");
		Assert.Equal(4, Application.loadedLevel);
	}

	[Fact]
	public void Level_selection_with_nothing_saved_opens_the_first_level_and_back_returns()
	{
		Game.Open(2);
		// With no saves only Level1's box is enabled, and Back returns to vehicle selection at
		// build 1.
		Assert.True(Game.Get<BoxCollider>("Level1").enabled);
		Assert.False(Game.Get<BoxCollider>("Level2").enabled);
		Scenes.Click("Back");
		Assert.Equal(1, Application.loadedLevel);
	}
}
