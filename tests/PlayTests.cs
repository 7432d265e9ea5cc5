/*
 * Each test enters a level through the main menu and the level selector, plays it with taps and
 * drags at world positions turned into screen pixels, and checks the tagged objects, the action
 * counts, the saved PlayerPrefs, the camera and the printed screen. PlayLevel sets up a fresh data
 * folder with the earlier levels unlocked. solutions holds one winning play per level, and
 * WinUntilTheGameMenu runs one of them and waits for the game menu. PlayOwnLevel plays a Level
 * built inside the test by repeating the level selector's build steps, and Circle makes that
 * level's nodes.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing the demo's levels from the start, by touch
public class PlayTests
{
	// into a level from the level selector: its button on page 1's 4 x 4 grid
	static string PlayLevel(int level, string data = null, float inMainMenu = 0f)
	{
		// Given a folder, this uses the progress already saved there. Without one, it writes the
		// flags for 1-2 up to this level, since 1-1 is open from the start.
		if (data == null)
		{
			// the levels before it won on this data folder
			data = Game.NewData();
			for (int earlier = 2; earlier <= level; earlier++) PlayerPrefs.SetInt("Level 1-" + earlier + ":Unlocked", 1);
		}
		// Start returns the folder it used, so a caller can start again on the same progress.
		data = Game.Start(data);
		if (inMainMenu > 0) Player.Step(inMainMenu);
		Game.Tap(880, 320, 2f);
		// Cells are 160 pixels apart, four to a row; for level 6, (5 % 4, 5 / 4) is (1, 1), which
		// gives the button at (400, 240).
		Game.Tap(240 + 160 * ((level - 1) % 4), 80 + 160 * ((level - 1) / 4), 1f);
		Assert.Equal("Level 1-" + level, LevelConstructor.GetLevelName());
		return data;
	}

	// what a player does to win each level, from the moment it starts
	static readonly Action[] solutions = {
		() => Game.DragWorld(60, 50, 120, 50),
		() => Game.TapWorld(60, 50),
		() => Game.DragWorld(60, 50, 120, 50),
		() => Game.DragWorld(60, 50, 120, 50),
		() => Game.DragWorld(90, 70, 130, 70),
		() => { Game.DragWorld(60, 50, 120, 50); Player.Step(3f); Game.TapWorld(60, 50); },
		() => Game.DragWorld(75, 50, 130, 50),
		() => Game.DragWorld(60, 30, 120, 30),
	};

	/// <summary>
	/// Runs the winning play for the level (index level - 1), then steps one second at a time for
	/// up to 30 seconds until the game menu opens. The extra second after that lets the menu finish
	/// appearing.
	/// </summary>
	static void WinUntilTheGameMenu(int level)
	{
		solutions[level - 1]();
		for (int i = 0; i < 30 && !GameMenuUI.IsInMenu(); i++) Player.Step(1f);
		Assert.True(GameMenuUI.IsInMenu(), "level 1-" + level + " was not won");
		Player.Step(1f);
	}

	[Fact]
	public void levels_one_to_eight_are_won_in_turn_up_to_the_demo_end()
	{
		PlayLevel(1);
		for (int level = 1; level <= 8; level++)
		{
			Assert.Equal("Level 1-" + level, LevelConstructor.GetLevelName());
			WinUntilTheGameMenu(level);
			Assert.True(Game.Shows("Level 1-" + level));
			if (level < 8)
			{
				// The second argument counts from zero, so after winning level n, index n is the
				// next level; after 1-1, index 1 is level 1-2.
				Assert.True(LevelSelectorUI.IsLevelUnlocked(0, level));
				// Taps the game menu's Next Level, which builds the next level for the loop's
				// following turn.
				Game.Tap(480, 511, 2f);
			}
		}
		Assert.Contains(ScreenText.UILines(), l => l.Contains("\"This is as far as the demo goes."));
		Assert.False(Game.Shows("Next Level"));
		// Index 8 is level 1-9, which stays locked after the demo's last level.
		Assert.False(LevelSelectorUI.IsLevelUnlocked(0, 8));
		Game.NoErrors();
	}

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }
	static Charger TheCharger() { return ChargerManager.GetAllChargers_List().Single(); }

	// a level of the test's own, built and played as the level selector does
	static void PlayOwnLevel(Level level)
	{
		Game.Start();
		Game.Tap(880, 320, 2f);
		// These steps follow the selector's order: the level is loaded, built, the selector fades
		// out, then the game is marked active and tracking starts. The half second afterwards lets
		// the level settle.
		LevelConstructor.LoadLevel(level);
		LevelConstructor.ConstructLevel();
		LevelSelectorUI.FadeOutLevelSelector();
		GameTracker.SetGameIsActive(true);
		GameTracker.StartTrackingGame();
		Player.Step(0.5f);
	}
	/// <summary>
	/// Only the position is set, so the node's other fields keep the defaults of Level.Node.
	/// </summary>
	static Level.Node Circle(float x, float z) { return new Level.Node { position = new SerializableVector2(x, z) }; }

	[Fact]
	public void dragging_from_node_to_node_connects_them_for_one_action()
	{
		PlayLevel(1);
		Game.DragWorld(60, 50, 120, 50, 0.1f);
		// Level 1-1 already has one connection, so the new one brings the count to 2. The printed
		// distance of 60 is (120 - 60).
		Assert.Equal(2, Count("Node Connection"));
		Assert.Contains("world text \"+60\"", ScreenText.Describe());
		Assert.True(Game.Shows("Distance::60/70"));
		Assert.Equal(1, GameTracker.GetNumActionsTaken());
		Game.NoErrors();
	}

	[Fact]
	public void a_connection_past_the_maximum_distance_or_across_a_node_fails()
	{
		PlayLevel(5);
		// From (60, 30) to (130, 70) is about 80.6 units, which is past level 5's maximum of 50,
		// so nothing is added and no action is counted.
		Game.DragWorld(60, 30, 130, 70);
		Assert.Equal(1, Count("Node Connection"));
		Assert.Equal(0, GameTracker.GetNumActionsTaken());
		Assert.True(Game.Shows("Distance::0/50"));

		Level row = new Level { maxDistance = 200 };
		row.nodes.AddRange(new[] { Circle(20, 50), Circle(75, 50), Circle(130, 50) });
		PlayOwnLevel(row);
		// From 20 to 130 is 110 units, well under the maximum of 200, but the line passes through
		// the node at 75, so it fails. The shorter drag between neighbours then succeeds.
		Game.DragWorld(20, 50, 130, 50);
		Assert.Equal(0, Count("Node Connection"));
		Game.DragWorld(20, 50, 75, 50);
		Assert.Equal(1, Count("Node Connection"));
		Game.NoErrors();
	}

	[Fact]
	public void a_tapped_connection_is_highlighted_then_removed_unless_permanent()
	{
		PlayLevel(1);
		Game.DragWorld(60, 50, 120, 50);
		// The first tap on the connection's middle only highlights it and prints its length. The
		// second tap removes it, prints -60 and counts as a second action.
		Game.TapWorld(90, 50, 0.2f);
		Assert.Contains("world text \"60\"", ScreenText.Describe());
		Game.TapWorld(90, 50, 0.2f);
		Assert.Equal(1, Count("Node Connection"));
		Assert.Contains("world text \"-60\"", ScreenText.Describe());
		Assert.Equal(2, GameTracker.GetNumActionsTaken());
		// Two taps at (45, 50) leave the level's own connection in place.
		Game.TapWorld(45, 50, 0.2f);
		Game.TapWorld(45, 50, 0.2f);
		Assert.Equal(1, Count("Node Connection"));
		Game.NoErrors();
	}

	[Fact]
	public void a_tapped_node_flips_its_rotation_for_one_action()
	{
		PlayLevel(2);
		Node node = NodeManager.GetNodeAtPosition(new Vector2(60, 50));
		Assert.Equal(ClockDirection.Clockwise, node.GetRotationDirection());
		Game.TapWorld(60, 50);
		Assert.Equal(ClockDirection.CounterClockwise, node.GetRotationDirection());
		Assert.Equal(1, GameTracker.GetNumActionsTaken());
	}

	[Fact]
	public void a_won_level_saves_records_and_trophies_and_unlocks_the_next()
	{
		// entered after a minute in the main menu: the record is the same as the README's early play
		PlayLevel(1, null, 60f);
		WinUntilTheGameMenu(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-1:Actions", -1));
		Assert.Equal(9, PlayerPrefs.GetInt("Level 1-1:Time", -1));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-1:ActionTrophy", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-1:TimeTrophy", 0));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-2:Unlocked", 0));
		Assert.True(Game.Shows("Record Actions Taken :: 1"));
		Assert.True(Game.Shows("Current Actions Taken :: 1"));
		Assert.True(Game.Shows("Next Level"));
		Assert.Contains(ScreenText.UILines(), l => l.Contains("Action Trophy.png"));
		Game.NoErrors();
	}

	// the UI background camera follows the main camera's position and zoom
	static void BackgroundFollowsTheCamera()
	{
		Camera main = Camera.main, background = CameraScript.instance.uiBackgroundCamera;
		// With the main camera at its maximum size, the background's size is 320; the background's
		// x is the main camera's x scaled by the ratio of the two sizes.
		Assert.Equal(main.orthographicSize / CameraScript.MAX_CAMERA_SIZE * 320f, background.orthographicSize, 3);
		Assert.Equal(main.transform.position.x / main.orthographicSize * background.orthographicSize, background.transform.position.x, 3);
	}

	[Fact]
	public void a_charger_in_a_node_of_the_other_shape_loses_and_the_level_restarts()
	{
		PlayLevel(4);
		// The drag from (60, 50) to (95, 85) is about 49.5 units long. The loop then waits in
		// half-second steps, for up to ten seconds, until the loss stops the game.
		Game.DragWorld(60, 50, 95, 85);
		for (int i = 0; i < 20 && GameTracker.GetGameIsActive(); i++) Player.Step(0.5f);
		Assert.True(Game.Shows("Squares and Circles don't mix well."));
		// a second focus while the first runs goes all the way to its own position
		CameraScript.FocusOnPosition(new Vector2(40, 30));
		Player.Step(1.2f);
		// After 1.2 seconds the camera is at the new focus's x, even though the loss's own focus
		// is still running.
		Assert.Equal(40f, Camera.main.transform.position.x, 3);
		Player.Step(4f);
		// Four seconds later the level has restarted: it is active again, only its own connection
		// is left and the action count is back to zero.
		Assert.True(GameTracker.GetGameIsActive());
		BackgroundFollowsTheCamera();
		Assert.Equal(1, Count("Node Connection"));
		Assert.Equal(0, GameTracker.GetNumActionsTaken());
		Game.NoErrors();
	}

	[Fact]
	public void a_predator_touching_a_charger_loses_and_a_level_left_then_stays_left()
	{
		PlayLevel(8);
		Game.DragWorld(60, 30, 90, 80);
		for (int i = 0; i < 20 && GameTracker.GetGameIsActive(); i++) Player.Step(0.5f);
		Assert.True(Game.Shows("Try not to let the Predators touch any of the Chargers."));
		Player.Step(0.5f);
		BackgroundFollowsTheCamera();
		// The corner tap opens the game menu, and the tap at the middle leaves for the level
		// selector; after that the game is inactive and no nodes are left.
		Game.Tap(20, 20, 0.2f);
		Game.Tap(480, 319, 3f);
		Assert.False(GameTracker.GetGameIsActive());
		Assert.Equal(0, Count("Node"));
		Game.NoErrors();
	}

	[Fact]
	public void teleport_clamp_and_polymorph_nodes_act_on_the_charger()
	{
		PlayLevel(5);
		// Tapping the teleport node puts one ping in use. The connection dragged next carries the
		// charger above y = 60.
		Game.TapWorld(60, 30, 0.1f);
		Assert.Equal(1, TeleportNodePing.numInUse);
		Game.DragWorld(90, 70, 130, 70);
		Player.Step(3f);
		Assert.True(TheCharger().GetPosition_Vector2().y > 60);

		PlayLevel(6);
		Player.Step(5f);
		// Level 6's clamp holds the charger at (60, 50), compared in its printed form; tapping
		// that node lets the charger move on to x below 60.
		Assert.Equal(new Vector2(60, 50).ToString(), TheCharger().GetPosition_Vector2().ToString());
		Game.TapWorld(60, 50, 1f);
		Assert.True(TheCharger().GetPosition_Vector2().x < 60);

		PlayLevel(7);
		Player.Step(6f);
		// In level 7, after six seconds the polymorph node has changed the charger into a square.
		Assert.Equal(Shape.Square, TheCharger().GetShape());
		Game.NoErrors();
	}

	[Fact]
	public void predators_that_meet_bump_and_turn_back()
	{
		// Two predators start at opposite ends of one permanent 110 unit connection and head for
		// each other.
		Level track = new Level { maxDistance = 100 };
		track.nodes.AddRange(new[] { Circle(20, 50), Circle(130, 50) });
		track.nodeConnections.Add(new Level.NodeConnection { node1Position = new SerializableVector2(20, 50), node2Position = new SerializableVector2(130, 50), permanent = true });
		track.predators.Add(new Level.Predator { position = new SerializableVector2(20, 50), initialTargetNodePosition = new SerializableVector2(130, 50) });
		track.predators.Add(new Level.Predator { position = new SerializableVector2(130, 50), initialTargetNodePosition = new SerializableVector2(20, 50) });
		PlayOwnLevel(track);
		Player.Step(5.5f);
		Predator[] predators = PredatorManager.GetAllPredators_List().OrderBy(p => p.GetPosition_Vector2().x).ToArray();
		// Sorted by x, the left predator now heads left and the right one heads right, so both
		// turned back when they met.
		Assert.True(predators[0].GetDirection().x < 0 && predators[1].GetDirection().x > 0);
		Assert.NotNull(GameObject.Find("Chargers Bump"));
		Game.NoErrors();

		// a predator and a charger whose target node is not connected to theirs leave at their first step
		Level apart = new Level { maxDistance = 100 };
		apart.nodes.AddRange(new[] { Circle(20, 50), Circle(130, 50) });
		apart.predators.Add(new Level.Predator { position = new SerializableVector2(20, 50), initialTargetNodePosition = new SerializableVector2(130, 50) });
		apart.positiveChargers.Add(new Level.PositiveCharger { position = new SerializableVector2(130, 50), initialTargetNodePosition = new SerializableVector2(20, 50) });
		PlayOwnLevel(apart);
		// Neither target node is connected to its start node, so the predator and the charger are
		// gone right after the level starts.
		Assert.Equal(0, Count("Predator") + Count("Positive Charger"));
		Game.NoErrors();
	}

	[Fact]
	public void two_fingers_zoom_and_one_finger_pans_inside_the_level()
	{
		PlayLevel(1);
		// These fingers go straight to Player, so their y counts from the bottom and not through
		// Game's top left pixels. The gap between them grows from about 165 to about 386 pixels,
		// which zooms the camera fully in to its minimum size.
		Player.FingerDown(0, new Vector2(400, 120));
		Player.FingerDown(1, new Vector2(560, 160));
		Player.Frame();
		Player.FingerMove(0, new Vector2(300, 70));
		Player.FingerMove(1, new Vector2(660, 210));
		Player.Frame();
		Player.FingerUp(0);
		Player.FingerUp(1);
		Player.Step(0.2f);
		Camera camera = Camera.main;
		Assert.Equal(CameraScript.MIN_CAMERA_SIZE, camera.orthographicSize);

		Vector3 before = camera.transform.position;
		// A finger dragged left and up on the screen moves the camera toward +x and -z.
		Game.Drag(500, 500, 300, 400);
		Vector3 after = camera.transform.position;
		Assert.True(after.x > before.x && after.z < before.z);
		// A long drag pushes the camera to its limits. x stays at or below 150 - 1.5 × size and z
		// at or above size, each within 0.01.
		Game.Drag(900, 100, 100, 600, 2f);
		Assert.True(camera.transform.position.x <= 150 - 1.5f * camera.orthographicSize + 0.01f);
		Assert.True(camera.transform.position.z >= camera.orthographicSize - 0.01f);
		Game.NoErrors();
	}

	[Fact]
	public void the_hint_shows_after_its_delay_and_fades_when_the_player_acts()
	{
		PlayLevel(1);
		Assert.False(Game.Shows("Drag from one node to another to connect them."));
		// The hint appears only after three seconds in the level, and the tap on a node hides it
		// again.
		Player.Step(3f);
		Assert.True(Game.Shows("Drag from one node to another to connect them."));
		Game.TapWorld(60, 50);
		Assert.False(Game.Shows("Drag from one node to another to connect them."));
	}

	[Fact]
	public void the_game_menu_restarts_the_level_and_returns_to_the_level_selector()
	{
		PlayLevel(1);
		Game.DragWorld(60, 50, 120, 50, 0.1f);
		Game.Tap(20, 20);
		Assert.True(GameMenuUI.IsInMenu());
		Assert.True(Game.Shows("Level 1-1"));
		Assert.True(Game.Shows("Current Actions Taken :: 1"));
		Assert.False(Game.Shows("Next Level"));
		// Restart keeps only the level's own connection, so the one made before is gone.
		Game.Tap(480, 415, 2f);
		Assert.False(GameMenuUI.IsInMenu());
		Assert.Equal(1, Count("Node Connection"));

		// won, and left before the game menu comes
		solutions[0]();
		// The game is won here and left within the next ten seconds, before the game menu appears.
		// The unlock of 1-2 is still saved, and five seconds later neither the game menu nor the
		// hint shows.
		for (int i = 0; i < 40 && GameTracker.GetGameIsActive(); i++) Player.Step(0.25f);
		Game.Tap(20, 20, 0.2f);
		Game.Tap(480, 319, 2f);
		Assert.True(LevelSelectorUI.IsInLevelSelector());
		Assert.Equal(0, Count("Node"));
		Assert.Equal(1, PlayerPrefs.GetInt("Level 1-2:Unlocked", 0));
		Player.Step(5f);
		Assert.False(GameMenuUI.IsInMenu());
		Assert.False(Game.Shows("Drag from one node to another to connect them."));
		Game.NoErrors();
	}

	[Fact]
	public void P1_unlocks_records_and_trophies_are_kept_after_a_restart()
	{
		string data = PlayLevel(1);
		WinUntilTheGameMenu(1);
		// Starting again on the folder of the won game, the selector shows 1-2 open, 1-1's action
		// record and its two trophy images, and 1-2's button plays it.
		Game.Start(data);
		Game.Tap(880, 320, 2f);
		Assert.True(Game.Shows("1-2"));
		Assert.True(Game.Shows("Actions :: 1"));
		Assert.Equal(2, ScreenText.UILines().Count(l => l.Contains("Trophy.png")));
		Game.Tap(400, 80, 1f);
		Assert.Equal("Level 1-2", LevelConstructor.GetLevelName());
	}
}
