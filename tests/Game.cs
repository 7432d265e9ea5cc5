using System.IO;
using UnityEngine;
using Xunit;

// every test drives the one engine stand-in, so they run one at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The start's scene on a fresh data folder, and touches in screen pixels (origin top left) as the start takes them
public static class Game
{
	public static string NewData()
	{
		string folder = Path.Combine(Path.GetTempPath(), "lastlink-tests", Path.GetRandomFileName());
		Player.NewScene(folder);
		return folder;
	}

	public static string Start()
	{
		string folder = NewData();
		MainScene.Build(folder);
		Player.Step(0.1f);
		return folder;
	}
}
