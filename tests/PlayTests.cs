using System;
using System.Linq;
using UnityEngine;
using Xunit;

// Playing the demo's levels from the start, by touch
public class PlayTests
{
	// into a level from the level selector: its button on page 1's 4 x 4 grid
	static string PlayLevel(int level, string data = null)
	{
		data = Game.Start(data);
		Game.Tap(880, 320, 2f);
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

	static void WinUntilTheGameMenu(int level)
	{
		solutions[level - 1]();
		for (int i = 0; i < 30 && !GameMenuUI.IsInMenu(); i++) Player.Step(1f);
		Assert.True(GameMenuUI.IsInMenu(), "level 1-" + level + " was not won");
		Player.Step(1f);
	}

	[Fact]
	public void G11_levels_one_to_eight_are_won_in_turn_up_to_the_demo_end()
	{
		PlayLevel(1);
		for (int level = 1; level <= 8; level++)
		{
			Assert.Equal("Level 1-" + level, LevelConstructor.GetLevelName());
			WinUntilTheGameMenu(level);
			Assert.True(Game.Shows("Level 1-" + level));
			if (level < 8)
			{
				Assert.True(LevelSelectorUI.IsLevelUnlocked(0, level));
				Game.Tap(480, 511, 2f);
			}
		}
		Assert.Contains(ScreenText.UILines(), l => l.Contains("\"This is as far as the demo goes."));
		Assert.False(Game.Shows("Next Level"));
		Assert.False(LevelSelectorUI.IsLevelUnlocked(0, 8));
		Game.NoErrors();
	}
}
