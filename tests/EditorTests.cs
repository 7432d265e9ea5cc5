/*
 * Drives the level editor end to end through touches. Each test starts the game with OpenEditor,
 * then places, selects, edits, saves, loads and playtests objects by taps at fixed screen points
 * and taps or drags on world ground positions. It checks the results through tag counts, the
 * managers' lists and the text shown on screen. The helpers depend on order: a tool must be chosen
 * from the tool list before a world tap places its object, and Place ends with a tap on empty
 * ground so that the next tap is not taken by the select panel. Every test ends with
 * Game.NoErrors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The level editor, opened behind the demo's lock as the unlocked main-menu button would, then used by touch
public class EditorTests
{
	/// <summary>
	/// TOOL_X and TOOL_Y are the point of the button that opens the tool list; GEAR is both the x
	/// and the y of the gear button, which opens the menu with the settings, save, load and
	/// main-menu entries.
	/// </summary>
	const float TOOL_X = 920, TOOL_Y = 40, GEAR = 40;

	/// <summary>
	/// The save data, null by default, goes to Game.Start, and the data it gives back is returned.
	/// The main menu is slid out and the editor slid in directly, and two seconds are stepped so
	/// the slide is over before any tap.
	/// </summary>
	static string OpenEditor(string data = null)
	{
		data = Game.Start(data);
		MainMenuUI.SlideOutMainMenu();
		LevelEditorUI.SlideInLevelEditor(0.5f);
		Player.Step(2f);
		return data;
	}

	// the tool buttons, as the open tool list shows them
	static readonly Vector2[] toolButtons = {
		new Vector2(880, 240), new Vector2(560, 240), new Vector2(560, 400), new Vector2(720, 80), new Vector2(720, 240), new Vector2(720, 400),
		new Vector2(720, 560), new Vector2(560, 80), new Vector2(880, 400), new Vector2(880, 560), new Vector2(560, 560) };

	/// <summary>
	/// The tool's enum value indexes toolButtons, so the array must follow the enum's order; the
	/// last entry, (560, 560), is the point the first test taps for Predator. The assertion stops a
	/// test at once when a tap missed its button.
	/// </summary>
	static void ChooseTool(LevelEditorUI.EditorTool tool)
	{
		Game.Tap(TOOL_X, TOOL_Y);
		Vector2 button = toolButtons[(int)tool];
		Game.Tap(button.x, button.y);
		Assert.Equal(tool, LevelEditorUI.GetCurrentTool());
	}

	// placed, then the select panel closed by a tap on empty ground
	static void Place(LevelEditorUI.EditorTool tool, float x, float z)
	{
		ChooseTool(tool);
		Game.TapWorld(x, z);
		Deselect();
	}
	/// <summary>
	/// World (140, 40) is ground that no test places anything on, so the tap selects nothing and
	/// closes the select panel.
	/// </summary>
	static void Deselect() { Game.TapWorld(140, 40); }

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void the_tool_list_opens_and_sets_the_tool()
	{
		OpenEditor();
		Game.Tap(TOOL_X, TOOL_Y);
		// The spaces around each name make the whole file name appear as one item of a screen-text
		// line, not as part of a longer name.
		foreach (string icon in new[] { "Pointer.png", "Charge.png", "Node Connection.png", "Circle Node.png", "Circle Charge Node.png", "Circle Teleport Node.png",
			"Circle Clamp Node.png", "Polymorph Node.png", "Positive Charger.png", "Negative Charger.png", "Predator.png" })
			Assert.Contains(ScreenText.UILines(), l => l.Contains(" " + icon + " "));
		Game.Tap(560, 560);
		Assert.Equal(LevelEditorUI.EditorTool.Predator, LevelEditorUI.GetCurrentTool());
		// After the choice, the tool button shows the chosen tool's icon at 900,20.
		Assert.Contains(ScreenText.UILines(), l => l.Contains("Predator.png at 900,20"));
		Game.NoErrors();
	}

	[Fact]
	public void placing_tools_put_their_objects_on_the_grid_and_on_nodes()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Place(LevelEditorUI.EditorTool.ChargeNode, 90, 50);
		Place(LevelEditorUI.EditorTool.Charge, 60, 80);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		// With the connection tool, a drag from one node to the other makes the connection.
		Game.DragWorld(30, 50, 90, 50);
		Deselect();
		// The charger and the predator are put one unit off the nodes, at (31, 51) and (89, 49);
		// the asserts below expect them on the nodes at (30, 50) and (90, 50).
		Place(LevelEditorUI.EditorTool.PositiveCharger, 31, 51);
		Place(LevelEditorUI.EditorTool.Predator, 89, 49);
		Assert.Equal(1, Count("Node"));
		Assert.Equal(1, Count("Charge Node"));
		Assert.Equal(1, Count("Charge"));
		Assert.Equal(1, Count("Node Connection"));
		Charger charger = ChargerManager.GetAllChargers_List().Single();
		Assert.True(charger.GetInitialNode().GetPosition_Vector2() == new Vector2(30, 50));
		Assert.True(PredatorManager.GetAllPredators_List().Single().GetInitialNode().GetPosition_Vector2() == new Vector2(90, 50));
		Game.NoErrors();
	}

	static Node NodeAt(float x, float z) { return NodeManager.GetNodeAtPosition(new Vector2(x, z)); }

	[Fact]
	public void a_selected_node_moves_turns_changes_shape_and_is_destroyed_from_the_select_panel()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		// A tap on the placed node selects it, and its panel shows X:30.
		Game.TapWorld(30, 50);
		Assert.True(Game.Shows("X:30"));
		Game.Tap(184, 600);
		Assert.True(Game.Shows("X:31"));
		// A finger held on (184, 40) for 1.5 seconds and then lifted must leave x above 33, more
		// than two past the 31 the tap reached.
		Player.FingerDown(0, new Vector2(184, 40));
		Player.Step(1.5f);
		Player.FingerUp(0);
		Player.Step(0.2f);
		Node node = NodeManager.GetAllNodes_List().Single();
		Assert.True(node.GetPosition_Vector2().x > 33);
		Game.Tap(840, 600);
		Assert.Equal(Shape.Square, node.GetNodeShape());
		Game.Tap(760, 600);
		Assert.Equal(ClockDirection.CounterClockwise, node.GetRotationDirection());

		Deselect();
		Vector2 at = node.GetPosition_Vector2();
		// The deselected node is dragged on the ground from wherever the hold left it to (70, 20),
		// where it must end exactly.
		Game.DragWorld(at.x, at.y, 70, 20);
		Assert.True(node.GetPosition_Vector2() == new Vector2(70, 20));
		// The select panel's button at (920, 600) then destroys the node, so no Node tag remains.
		Game.Tap(920, 600);
		Assert.Equal(0, Count("Node"));
		Game.NoErrors();
	}

	[Fact]
	public void connections_become_permanent_teleport_nodes_pair_and_chargers_take_a_direction()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Place(LevelEditorUI.EditorTool.Node, 90, 50);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 90, 50);
		// After the drag, the tap at (99, 600) must make the single connection permanent.
		Game.Tap(99, 600);
		NodeConnection connection = NodeConnectionManager.GetAllNodeConnections_List().Single();
		Assert.True(connection.GetPermanentConnection());
		Deselect();
		// a node tapped with the connection tool and let go starts no connection
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.TapWorld(90, 50);
		Assert.Single(NodeConnectionManager.GetAllNodeConnections_List());

		Place(LevelEditorUI.EditorTool.PositiveCharger, 30, 50);
		// A tap selects the charger on the node at (30, 50); (245, 600) starts the direction
		// choice, and the tap on the connected node at (90, 50) makes that node the initial
		// target.
		Game.TapWorld(30, 50);
		Assert.True(Game.Shows("Choose Initial Direction Node"));
		Game.Tap(245, 600);
		Game.TapWorld(90, 50);
		Charger charger = ChargerManager.GetAllChargers_List().Single();
		Assert.Equal(NodeAt(90, 50), charger.GetInitialTargetNode());
		Deselect();

		Place(LevelEditorUI.EditorTool.TeleportNode, 30, 80);
		Place(LevelEditorUI.EditorTool.TeleportNode, 90, 80);
		// Pairing works the same way: select one teleport node, tap Pair Node at (533, 600), then
		// tap the other node.
		Game.TapWorld(30, 80);
		Assert.True(Game.Shows("Pair Node"));
		Game.Tap(533, 600);
		Game.TapWorld(90, 80);
		Assert.Equal(NodeAt(90, 80), ((TeleportNode)NodeAt(30, 80)).GetTeleportNode());
		Deselect();

		// a direction chosen while the arrow still turns to the one before is where the arrow ends
		Place(LevelEditorUI.EditorTool.Node, 30, 20);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 30, 80);
		Deselect();
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 30, 20);
		Deselect();
		// The charger's direction is set twice with short gaps, toward (30, 80) and then at once
		// toward (30, 20); three more seconds let the arrow's turn end. 180 degrees about y faces
		// -z, toward (30, 20); the check is to one decimal place.
		Game.TapWorld(30, 50);
		Game.Tap(245, 600, 0.1f);
		Game.TapWorld(30, 80, 0.1f);
		Game.Tap(245, 600, 0.1f);
		Game.TapWorld(30, 20, 3f);
		Assert.Equal(NodeAt(30, 20), charger.GetInitialTargetNode());
		Assert.Equal(180f, charger.transform.Find("Direction Arrow Normalizer/Direction Arrow Axis").eulerAngles.y, 1);
		Game.NoErrors();
	}

	/// <summary>
	/// Opens the gear menu and then the level settings entry at (240, 560).
	/// </summary>
	static void OpenLevelSettings()
	{
		Game.Tap(GEAR, GEAR);
		Game.Tap(240, 560, 2f);
	}

	[Fact]
	public void level_settings_are_edited_and_errors_fixed_from_their_page()
	{
		OpenEditor();
		// A new level starts with this default hint.
		Assert.True(Game.Shows("I'm a hint!"));
		// A lone teleport node gives the settings page an error to report.
		Place(LevelEditorUI.EditorTool.TeleportNode, 30, 50);
		OpenLevelSettings();
		Game.Tap(643, 43);
		// Each field is edited through the on-screen keyboard, which is finished with the typed
		// text.
		Player.FinishKeyboard("My Level");
		Game.Tap(705, 200);
		Player.FinishKeyboard("Connect them all");
		Player.Step(1f);
		// symbols outside the listed punctuation are refused
		Game.Tap(705, 200);
		Player.FinishKeyboard("<b>50%</b>");
		Player.Step(3.5f);
		// The refused hint leaves the earlier one in place.
		Assert.Equal("Connect them all", LevelEditorUI.levelEditorHintText);
		// Four settings controls are tapped; afterwards the page must show the values asserted
		// below, along with the name and the hint.
		Game.Tap(846, 120);
		Game.Tap(846, 280);
		Game.Tap(846, 360);
		Game.Tap(750, 440);
		Assert.True(Game.Shows("My Level"));
		Assert.True(Game.Shows("Connect them all"));
		Assert.True(Game.Shows("101"));
		Assert.True(Game.Shows("BottomRight"));
		Assert.True(Game.Shows("11s"));
		Assert.True(Game.Shows("9"));
		Assert.True(Game.Shows("Errors Detected"));

		// The errors button lists the unpaired teleport node. The fix at (810, 200) leaves a plain
		// node in its place: the Teleport Node count drops to 0 and the Node count becomes 1.
		Game.Tap(640, 598, 2f);
		Assert.True(Game.Shows("Unpaired Teleport Node"));
		Game.Tap(810, 200, 1f);
		Assert.Equal(0, Count("Teleport Node"));
		Assert.Equal(1, Count("Node"));
		Assert.False(Game.Shows("Unpaired Teleport Node"));
		Game.NoErrors();
	}

	static void NameLevel(string name)
	{
		// Names the level through the settings page, as the test above does.
		OpenLevelSettings();
		Game.Tap(643, 43);
		Player.FinishKeyboard(name);
		Player.Step(0.5f);
	}

	static void Save()
	{
		Game.Tap(80, 240, 1f);
		Game.Tap(250, 240, 1f);
		Game.Tap(GEAR, GEAR, 1f);
	}

	/// <summary>
	/// The x and z of each tagged object, sorted by x, so that the arrays of two scenes compare
	/// element by element whatever order the scene returns them in.
	/// </summary>
	static Vector2[] Positions(string tag) { return GameObject.FindGameObjectsWithTag(tag).Select(g => new Vector2(g.transform.position.x, g.transform.position.z)).OrderBy(p => p.x).ToArray(); }

	[Fact]
	public void levels_are_saved_started_anew_loaded_back_and_deleted()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Place(LevelEditorUI.EditorTool.ChargeNode, 90, 50);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 90, 50);
		Deselect();
		Place(LevelEditorUI.EditorTool.PositiveCharger, 30, 50);
		// The node positions are kept, to compare with the level once it is loaded back.
		Vector2[] nodes = Positions("Node");
		NameLevel("First");
		Save();
		Assert.True(LevelReaderAndWriter.CheckIfLevelExists("First"));

		Game.Tap(GEAR, GEAR, 2f);
		Game.Tap(240, 80, 3f);
		// Starting a new level asks to confirm the loss of unsaved progress; once confirmed, no
		// node, charge node or charger is left.
		Assert.True(Game.Shows("All unsaved progress will be erased. Still start a new level?"));
		Game.TapText("New Level");
		Assert.Equal(0, Count("Node") + Count("Charge Node") + Count("Positive Charger"));
		NameLevel("Second");
		Save();

		// a file of another kind in the levels folder is no level
		System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "notes"), "");
		Game.Tap(GEAR, GEAR, 2f);
		Game.Tap(80, 400, 1f);
		// The load list must show Second; after the tap at (500, 240) it must show First, which
		// the tap at (250, 400) loads.
		Assert.True(Game.Shows("Second"));
		Game.Tap(500, 240, 0.5f);
		Assert.True(Game.Shows("First"));
		Game.Tap(250, 400, 2f);
		Assert.Equal(nodes, Positions("Node"));
		Assert.Equal(1, Count("Charge Node"));
		Assert.Equal(1, Count("Node Connection"));
		Assert.Equal(NodeManager.GetNodeAtPosition(new Vector2(30, 50)), ChargerManager.GetAllChargers_List().Single().GetInitialNode());

		Game.Tap(GEAR, GEAR, 2f);
		Game.Tap(80, 400, 1f);
		Game.Tap(740, 400, 1f);
		// The delete button asks for confirmation with a line that starts with a quote mark; after
		// Delete, only First is gone.
		Assert.Contains(ScreenText.UILines(), l => l.Contains("\"Delete level"));
		Game.TapText("Delete");
		Assert.False(LevelReaderAndWriter.CheckIfLevelExists("First"));
		Assert.True(LevelReaderAndWriter.CheckIfLevelExists("Second"));
		// a level file that is no XML fails to load, and is not held open
		System.IO.File.WriteAllText(System.IO.Path.Combine(Application.persistentDataPath, "Broken.xml"), "<Level");
		Assert.ThrowsAny<System.InvalidOperationException>(() => LevelReaderAndWriter.ReadLevelFromFile("Broken"));
		// /proc/self/fd lists this process's open file descriptors on Linux, each a link to its
		// file. No link ending in Broken.xml means the failed read closed the file.
		Assert.DoesNotContain(System.IO.Directory.GetFiles("/proc/self/fd"), fd => (new System.IO.FileInfo(fd).LinkTarget ?? "").EndsWith("Broken.xml"));
		Game.NoErrors();
	}

	// a level that the charger wins by itself: node, charge, charge node
	static void BuildWinnableLevel()
	{
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Place(LevelEditorUI.EditorTool.ChargeNode, 90, 50);
		Place(LevelEditorUI.EditorTool.Charge, 60, 50);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 90, 50);
		Deselect();
		Place(LevelEditorUI.EditorTool.PositiveCharger, 30, 50);
		// The charger's initial direction is set toward the charge node, past the charge at (60,
		// 50).
		Game.TapWorld(30, 50);
		Game.Tap(245, 600);
		Game.TapWorld(90, 50);
		Deselect();
	}

	[Fact]
	public void a_playtest_plays_restarts_stops_and_certifies_the_trophies_when_won()
	{
		OpenEditor();
		BuildWinnableLevel();
		OpenLevelSettings();
		// From the settings page, (320, 320) starts the playtest; one second later the charger has
		// moved past x 30.
		Game.Tap(320, 320, 1f);
		Assert.True(LevelEditorUI.IsPlaytesting());
		Assert.True(GameTracker.GetGameIsActive());
		Player.Step(1f);
		Vector2 moved = ChargerManager.GetAllChargers_List().Single().GetPosition_Vector2();
		Assert.True(moved.x > 30);

		Game.Tap(GEAR, GEAR, 3f);
		// the pressed button keeps its label shown
		Game.TapText("Restart", 1f, () => Assert.True(Game.Shows("Restart")));
		Player.Step(1.5f);
		// After Restart the charger starts over, so 1.5 seconds later it is behind where it was
		// after the first run's second.
		Assert.True(ChargerManager.GetAllChargers_List().Single().GetPosition_Vector2().x < moved.x);
		// Up to twenty seconds are stepped for the charger to win and the playtest to end by
		// itself.
		for (int i = 0; i < 20 && LevelEditorUI.IsPlaytesting(); i++) Player.Step(1f);
		Assert.False(LevelEditorUI.IsPlaytesting());
		// The collected charge is back after the playtest, and the won level is certified, so the
		// settings page no longer shows Uncertified.
		Assert.Equal(1, Count("Charge"));
		OpenLevelSettings();
		Assert.False(Game.Shows("Uncertified"));

		Game.Tap(320, 320, 1f);
		Assert.True(LevelEditorUI.IsPlaytesting());
		Game.Tap(GEAR, GEAR, 3f);
		// Stop also ends the playtest and restores the charge, and no select panel is left open.
		Game.TapText("Stop");
		Assert.False(LevelEditorUI.IsPlaytesting());
		Assert.Equal(1, Count("Charge"));
		Assert.False(Game.Shows("Select Node"));
		Game.NoErrors();
	}

	[Fact]
	public void main_menu_leaves_the_editor_for_the_main_menu()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Game.Tap(GEAR, GEAR, 1f);
		Game.Tap(80, 560, 6f);
		Assert.False(LevelEditorUI.IsInLevelEditor());
		Assert.True(MainMenuUI.GetIsInMenu());
		// The C# literal "\\n" holds a backslash and an n, so the menu text must contain those two
		// characters rather than a line break.
		Assert.True(Game.Shows("Level\\nSelect"));
		// The tool list's icons are gone from the screen.
		Assert.DoesNotContain(ScreenText.UILines(), l => l.Contains("Pointer.png"));
		Game.NoErrors();
	}
}
