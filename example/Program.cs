// The host: plays Unity's part for the game's scripts. It builds the scenes and prefabs the game
// loads by name (Scenes.cs), boots the first scene on a save folder and runs frames of 1/30 s as
// the engine would, then prints what the start menu shows.
using System;
using System.IO;
using UnityEngine;

public static class Program
{
	public const float Frame = 1f / 30f;

	public static int Main(string[] args)
	{
		Boot(args.Length > 0 ? args[0] : "save");
		if (!RunUntil("login", 1000))
		{
			Console.Error.WriteLine("The start menu did not start.");
			return 1;
		}
		login menu = GameObject.Find("login").GetComponent<login>();
		int day = -1;
		for (int i = 0; i < 7; i++)
			if (menu.m_reward_panel.transform.GetChild(i).GetComponent<UIPanel>().alpha == 1f)
				day = i;
		Console.WriteLine("scene: " + Application.loadedLevelName);
		Console.WriteLine("player id: " + menu.labUid.text);
		Console.WriteLine("reward day: " + day);
		Console.WriteLine("gold: " + sys.app.m_gold);
		Console.WriteLine("stamina: " + sys.app.m_mass);
		return 0;
	}

	/// <summary>Starts the game on a save folder as the device starts it: the boot scene first.</summary>
	public static void Boot(string saveFolder)
	{
		Engine.Reset();
		Scenes.Register();
		Directory.CreateDirectory(saveFolder);
		Engine.persistentDataPath = Path.GetFullPath(saveFolder);
		Engine.LoadScene(Scenes.Boot);
	}

	/// <summary>Runs frames until the scene has loaded and run its first frame.</summary>
	public static bool RunUntil(string scene, int maxFrames)
	{
		for (int i = 0; i < maxFrames && !Engine.quit; i++)
		{
			bool loaded = Application.loadedLevelName == scene;
			Engine.Step(Frame);
			if (loaded)
				return true;
		}
		return false;
	}
}
