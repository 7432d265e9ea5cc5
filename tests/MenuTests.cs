/*
 * Each test starts the game on a data folder, waits for the main menu, then taps screen pixels
 * measured from the top left and checks what the screen prints, the tagged objects in the scene
 * and the saved settings. Saved values are written to the folder before the start, or a second
 * start on the same folder checks that they were kept. Taps that open or close a sliding page wait
 * two seconds so the page has settled before the checks.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The main menu and the level selector, from the start, by touch
public class MenuTests
{
	/// <summary>
	/// Main menu buttons in top left pixels: level select on the right and level editor on the left
	/// share one height, and options sits near the top.
	/// </summary>
	const float LEVEL_SELECT_X = 880, SIDE_Y = 320, LEVEL_EDITOR_X = 80, OPTIONS_X = 480, OPTIONS_Y = 80;

	/// <summary>
	/// Options must be open before one of its page buttons at (x, y) can be tapped, so this taps
	/// options first and then the page button.
	/// </summary>
	static void OpenOptionsPage(float x, float y)
	{
		Game.Tap(OPTIONS_X, OPTIONS_Y, 2f);
		Game.Tap(x, y, 2f);
	}

	[Fact]
	public void the_main_menu_slides_in_over_the_running_circuit()
	{
		Game.Start();
		Assert.True(Game.Shows("Level\\nSelect"));
		Assert.True(Game.Shows("Locked"));
		Assert.True(Game.Shows("Options"));
		Assert.True(Game.Shows("Demo"));
		// The charger is read again a second later and must have moved, which shows the circuit
		// behind the menu keeps running.
		Vector3 charger = GameObject.FindGameObjectsWithTag("Positive Charger").Single().transform.position;
		Player.Step(1f);
		Assert.NotEqual(charger, GameObject.FindGameObjectsWithTag("Positive Charger").Single().transform.position);
		Game.NoErrors();
	}

	[Fact]
	public void level_select_shows_page_one_with_level_one_open_and_the_rest_black()
	{
		Game.Start();
		Game.Tap(LEVEL_SELECT_X, SIDE_Y, 2f);
		Assert.False(Game.Shows("Level\\nSelect"));
		Assert.True(Game.Shows("1-1"));
		Assert.True(Game.Shows("Actions :: ___"));
		Assert.True(Game.Shows("Time :: ___"));
		Assert.False(Game.Shows("1-2"));
		// Page one is a 4 x 4 grid, and only level 1-1 is open, so the other 15 buttons are black
		// 160 x 160 slices.
		Assert.Equal(15, ScreenText.UILines().Count(l => l.StartsWith("ui UISlice9") && l.Contains("size 160x160 color 0,0,0")));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Positive Charger"));
		Game.NoErrors();
	}

	[Fact]
	public void the_level_editor_stays_locked_in_the_demo()
	{
		Game.Start();
		// No wait is given, so the default one second passes before the checks.
		Game.Tap(LEVEL_EDITOR_X, SIDE_Y);
		Assert.True(Game.Shows("This feature is not yet unlocked."));
		Assert.False(LevelEditorUI.IsInLevelEditor());
	}

	[Fact]
	public void options_slide_in_and_out()
	{
		Game.Start();
		Game.Tap(OPTIONS_X, OPTIONS_Y, 2f);
		Assert.True(Game.Shows("Records"));
		Assert.True(Game.Shows("Extras"));
		Assert.Contains(ScreenText.UILines(), l => l.Contains("feedback@"));
		Game.Tap(OPTIONS_X, OPTIONS_Y, 2f);
		Assert.False(Game.Shows("Records"));
		Game.NoErrors();
	}

	[Fact]
	public void records_count_the_saved_unlocks_and_trophies()
	{
		// The flags are written after the fresh folder exists and before the start, so the start
		// reads them as saved progress; level 1-1 counts as unlocked along with 1-2, which gives
		// 2.
		string data = Game.NewData();
		PlayerPrefs.SetInt("Level 1-2:Unlocked", 1);
		PlayerPrefs.SetInt("Level 1-1:ActionTrophy", 1);
		Game.Start(data);
		OpenOptionsPage(360, 320);
		Assert.True(Game.Shows("Levels Unlocked :: 2/??"));
		Assert.True(Game.Shows("Action Trophies :: 1/2"));
		Assert.True(Game.Shows("Time Trophies :: 0/2"));
		// Leaves the records page and goes back to options, where Records shows again.
		Game.Tap(480, 520, 2f);
		Assert.False(Game.Shows("Time Trophies :: 0/2"));
		Assert.True(Game.Shows("Records"));
	}

	[Fact]
	public void the_volume_sliders_set_and_keep_the_volumes()
	{
		string data = Game.Start();
		OpenOptionsPage(600, 320);
		Assert.True(Game.Shows("Background :: 100%"));
		// Dragging the background slider 94 pixels left from its 100% position sets it to 50% and
		// the music keeps playing; the 176 pixel effects drag below sets effects to 10%.
		Game.Drag(690, 360, 596, 360);
		Assert.True(Game.Shows("Background :: 50%"));
		Assert.InRange(GameObject.Find("Background Music").audio.volume, 0.5f, 0.51f);
		Assert.True(GameObject.Find("Background Music").audio.isPlaying);
		Game.Drag(690, 440, 514, 440);
		Assert.True(Game.Shows("Effects :: 10%"));
		Assert.InRange(SoundManager.EFFECTS_VOLUME, 0.1f, 0.11f);

		// A second start on the same folder has to restore both volumes.
		Game.Start(data);
		Assert.Equal(0.5f, GameObject.Find("Background Music").audio.volume, 2);
		OpenOptionsPage(600, 320);
		Assert.True(Game.Shows("Effects :: 10%"));
		Game.NoErrors();
	}

	[Fact]
	public void credits_show_their_lines()
	{
		Game.Start();
		OpenOptionsPage(360, 480);
		Assert.True(Game.Shows("Created by Bririlix"));
		Assert.True(Game.Shows("Sound Effects from freesound.org and freesfx.co.uk"));
		Game.Tap(480, 520, 2f);
		Assert.False(Game.Shows("Created by Bririlix"));
	}

	[Fact]
	public void inversion_toggles_with_ten_trophies_and_is_kept()
	{
		// Five levels with both trophies each make ten trophies, which is enough for the inversion
		// toggle; the next unlock is shown at twenty.
		string data = Game.NewData();
		for (int level = 1; level <= 5; level++)
		{
			PlayerPrefs.SetInt("Level 1-" + level + ":ActionTrophy", 1);
			PlayerPrefs.SetInt("Level 1-" + level + ":TimeTrophy", 1);
		}
		Game.Start(data);
		OpenOptionsPage(600, 480);
		Assert.True(Game.Shows("Next Unlock @ 20 Trophies"));
		Assert.True(Game.Shows("Invert Color"));
		// Toggles inversion, which adds the mask object to the scene.
		Game.Tap(480, 440);
		Assert.True(Game.Shows("Battery saving mode enabled."));
		Assert.True(Game.Shows("Unvert Color"));
		Assert.NotNull(GameObject.Find("Inversion Mask(Clone)"));

		// Restarting on the same folder keeps the mask, and a second toggle removes it.
		Game.Start(data);
		Assert.NotNull(GameObject.Find("Inversion Mask(Clone)"));
		OpenOptionsPage(600, 480);
		Game.Tap(480, 440);
		Assert.True(Game.Shows("Battery saving mode disabled."));
		Assert.Null(GameObject.Find("Inversion Mask(Clone)"));
		Game.NoErrors();
	}

	[Fact]
	public void an_unlocked_level_is_built_and_played()
	{
		Game.Start();
		Game.Tap(LEVEL_SELECT_X, SIDE_Y, 2f);
		// Level 1-1's button, the top left cell of the grid.
		Game.Tap(240, 80, 2f);
		Assert.True(GameTracker.GetGameIsActive());
		Assert.Equal("Level 1-1", LevelConstructor.GetLevelName());
		Assert.True(Game.Shows("Distance::0/70"));
		Assert.Contains(ScreenText.UILines(), l => l.Contains("Menu Gear.png"));
		Assert.Single(GameObject.FindGameObjectsWithTag("Charge Node"));
		Game.NoErrors();
	}

	[Fact]
	public void locked_levels_and_pages_say_so_and_home_returns_to_the_main_menu()
	{
		Game.Start();
		Game.Tap(LEVEL_SELECT_X, SIDE_Y, 2f);
		// Level 1-2's button, next to 1-1. It is locked, so only a message appears and no nodes
		// are built.
		Game.Tap(400, 80);
		Assert.Contains(ScreenText.UILines(), l => l.Contains("\"Level 1-2 Not yet unlocked."));
		Assert.Empty(GameObject.FindGameObjectsWithTag("Node"));
		Player.Step(5f);
		// In the selector, the right side button turns to page 2, which is locked.
		Game.Tap(880, 320);
		Assert.Contains(ScreenText.UILines(), l => l.Contains("\"Page 2 Not yet unlocked."));
		// The left side button goes home; the six second wait, the same as at the start, lets the
		// main menu slide in.
		Game.Tap(80, 320, 6f);
		Assert.True(Game.Shows("Level\\nSelect"));
		Game.NoErrors();
	}
}
