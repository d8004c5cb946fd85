using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps static state: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Starts the game through the host on a new save folder and steps its frames.</summary>
static class Game
{
	public static string NewFolder()
	{
		return Path.Combine(Path.GetTempPath(), "moto-tests", Guid.NewGuid().ToString("N"));
	}

	public static string Boot(string folder = null)
	{
		folder = folder ?? NewFolder();
		Program.Boot(folder);
		return folder;
	}

	/// <summary>Boots and runs until the start menu has started.</summary>
	public static string ToMenu(string folder = null)
	{
		folder = Boot(folder);
		Assert.True(Program.RunUntil("login", 1000));
		return folder;
	}

	public static void Frames(int count, float deltaTime = Program.Frame)
	{
		for (int i = 0; i < count; i++)
			Engine.Step(deltaTime);
	}

	public static T Find<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	/// <summary>Seconds as the game counts them (main_game.get_tick).</summary>
	public static long Tick()
	{
		return DateTime.Now.Ticks / 10000000;
	}
}
