using System.IO;
using UnityEngine;
using Xunit;

public class LevelFilesTests
{
	[Fact]
	public void A_saved_level_is_listed_read_back_with_the_same_positions_and_deleted()
	{
		Game.NewData();
		Level level = new Level();
		level.levelName = "My Level";
		level.hintText = "Turn the node";
		level.hintTextPosition = HintUI.HintPosition.BottomRight;
		level.nodes.Add(new Level.Node { position = new SerializableVector2(new Vector2(33.3f, 71.7f)), shape = Shape.Square, direction = ClockDirection.CounterClockwise });
		level.teleportNodes.Add(new Level.TeleportNode { position = new SerializableVector2(10.1f, 20.2f) });
		level.positiveChargers.Add(new Level.PositiveCharger { position = new SerializableVector2(33.3f, 71.7f) });

		LevelReaderAndWriter.WriteLevelToFile(level);
		LevelReaderAndWriter.LoadAllLevelNames();
		Assert.Equal(1, LevelReaderAndWriter.GetNumLevels());
		Assert.Equal("My Level", LevelReaderAndWriter.GetLevelNameAtIndex(0));
		Assert.Equal("My Level", LevelReaderAndWriter.GetMostRecentLevelAccessed());

		Level read = LevelReaderAndWriter.ReadLevelFromFile("My Level");
		Assert.True(read.nodes[0].GetPosition() == new Vector2(33.3f, 71.7f));
		Assert.Equal(33.3f, read.nodes[0].GetPosition().x);
		Assert.Equal(Shape.Square, read.nodes[0].shape);
		Assert.Equal(ClockDirection.CounterClockwise, read.nodes[0].direction);
		Assert.Equal(HintUI.HintPosition.BottomRight, read.hintTextPosition);
		Assert.Equal("Turn the node", read.hintText);
		// an unset pair or target stands where no node is
		Assert.True(read.teleportNodes[0].GetPairNodePosition() == new Vector2(-1000f, -1000f));
		Assert.True(read.positiveChargers[0].GetInitialTargetNodePosition() == new Vector2(-1000f, -1000f));

		LevelReaderAndWriter.DeleteLevel("My Level");
		Assert.Equal(0, LevelReaderAndWriter.GetNumLevels());
		Assert.False(LevelReaderAndWriter.CheckIfLevelExists("My Level"));
	}
}
