using System.Linq;
using UnityEngine;
using Xunit;

// The level editor, opened behind the demo's lock as the unlocked main-menu button would, then used by touch
public class EditorTests
{
	const float TOOL_X = 920, TOOL_Y = 40, GEAR = 40;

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
	static void Deselect() { Game.TapWorld(140, 40); }

	static int Count(string tag) { return GameObject.FindGameObjectsWithTag(tag).Length; }

	[Fact]
	public void E1_the_tool_list_opens_and_sets_the_tool()
	{
		OpenEditor();
		Game.Tap(TOOL_X, TOOL_Y);
		foreach (string icon in new[] { "Pointer.png", "Charge.png", "Node Connection.png", "Circle Node.png", "Circle Charge Node.png", "Circle Teleport Node.png",
			"Circle Clamp Node.png", "Polymorph Node.png", "Positive Charger.png", "Negative Charger.png", "Predator.png" })
			Assert.Contains(ScreenText.UILines(), l => l.Contains(" " + icon + " "));
		Game.Tap(560, 560);
		Assert.Equal(LevelEditorUI.EditorTool.Predator, LevelEditorUI.GetCurrentTool());
		Assert.Contains(ScreenText.UILines(), l => l.Contains("Predator.png at 900,20"));
		Game.NoErrors();
	}

	[Fact]
	public void E2_placing_tools_put_their_objects_on_the_grid_and_on_nodes()
	{
		OpenEditor();
		Place(LevelEditorUI.EditorTool.Node, 30, 50);
		Place(LevelEditorUI.EditorTool.ChargeNode, 90, 50);
		Place(LevelEditorUI.EditorTool.Charge, 60, 80);
		ChooseTool(LevelEditorUI.EditorTool.NodeConnection);
		Game.DragWorld(30, 50, 90, 50);
		Deselect();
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
}
