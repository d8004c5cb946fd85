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

	/// <summary>Boots a player who has passed the tutorial (if taught) and starts a race on a track.</summary>
	public static autodrome Race(int map, bool taught = true, Action prepare = null)
	{
		ToMenu();
		if (taught)
			sys.app.m_teaching = 1;
		if (prepare != null)
			prepare();
		return Track(map);
	}

	/// <summary>
	/// Loads a track as moto_show.start_game does, without taking stamina, lets the race set itself
	/// up, then closes the intro panel as the player does.
	/// </summary>
	public static autodrome Track(int map)
	{
		sys.app.m_select_map = map;
		Application.LoadLevel(sys.app.m_t_map[map].m_name);
		Frames(2);
		autodrome race = autodrome.GetInstance();
		Assert.True(race.plane_Panel.gameObject.activeSelf);
		race.plane_Panel.gameObject.SetActive(false);
		return race;
	}

	/// <summary>Runs the countdown out: the frame after it the race clock passes 4 s.</summary>
	public static void Go()
	{
		while (autodrome.GetInstance().m_start_time < 4)
			Engine.Step(Program.Frame);
		Engine.Step(Program.Frame);
	}

	public static moto Bike(int index)
	{
		return autodrome.GetInstance().m_motos[index].GetComponent<moto>();
	}

	/// <summary>What the physics would send when a bike enters a trigger.</summary>
	public static void Enter(GameObject trigger, moto bike)
	{
		trigger.SendMessage("OnTriggerEnter", bike.GetComponent<CharacterController>());
	}

	/// <summary>Carries a bike over waypoints 02..16 and back to 01, one a frame, then over the finish line.</summary>
	public static void Lap(moto bike)
	{
		var points = autodrome.GetInstance().m_points;
		for (int k = 1; k <= points.Count; k++)
		{
			bike.transform.position = ((GameObject)points[k % points.Count]).transform.position + new Vector3(0, 0.8f, 0);
			Engine.Step(Program.Frame);
		}
		Enter(GameObject.Find("end"), bike);
	}

	/// <summary>Steps until the race's fade has run out and the results panel is open.</summary>
	public static void ToResults()
	{
		for (int i = 0; i < 100 && !autodrome.GetInstance().accouts_panel.gameObject.activeSelf; i++)
			Engine.Step(Program.Frame);
		Assert.True(autodrome.GetInstance().accouts_panel.gameObject.activeSelf);
	}
}
