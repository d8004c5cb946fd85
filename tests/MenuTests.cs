/*
 * Checks the start menu and the select screen. The Escape key closes panels in a fixed order and
 * finally quits with the save kept. single_start writes the reward-streak file. start_game checks
 * m_mass and charges the track's cost. The menu shows its buttons according to each SDK answer.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	static void Back()
	{
		// One frame is stepped after each press so that the scene's Update sees it.
		Engine.Press(KeyCode.Escape);
		Game.Frames(1);
	}

	[Fact]
	public void PanelsOpenAndCloseAndTheBackKeyClosesTheTopOneThenExits()
	{
		string dir = Game.ToMenu();
		login menu = Game.Find<login>("login");
		menu.seting();
		menu.ShowSets();
		menu.OpenAbout();
		menu.OpenHelp();
		Assert.True(menu.m_seting.activeSelf && menu.m_sets.activeSelf && menu.m_About.activeSelf && menu.m_help.activeSelf);
		// Escape closes panels in a fixed order, not the reverse of opening: help, then About,
		// then m_seting even though m_sets opened after it, then m_sets.
		Back();
		Assert.False(menu.m_help.activeSelf);
		Assert.True(menu.m_About.activeSelf);
		Back();
		Assert.False(menu.m_About.activeSelf);
		Back();
		Assert.False(menu.m_seting.activeSelf);
		Assert.True(menu.m_sets.activeSelf);
		Back();
		Assert.False(menu.m_sets.activeSelf);
		menu.ShowSets();
		Assert.True(menu.m_sets.activeSelf);
		menu.ShowSets();
		menu.OpenHelp();
		menu.CloseHelp();
		menu.OpenAbout();
		menu.CloseAbout();
		menu.seting();
		menu.hide_seting();
		Assert.False(menu.m_sets.activeSelf || menu.m_help.activeSelf || menu.m_About.activeSelf || menu.m_seting.activeSelf);

		sys.app.m_gold = 777;
		Assert.False(Engine.quit);
		// With no panel open, Escape quits and makes the SDK exit call. The reboot below shows
		// that gold 777 was saved first.
		Back();
		Assert.True(Engine.quit);
		Assert.Contains("com.aldenia.PaymentSdkV2.PaymentJoy.exitGame(com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaClass.Calls);
		Game.ToMenu(dir);
		Assert.Equal(777, sys.app.m_gold);
	}

	[Fact]
	public void SingleStartSavesTheRewardStreakAndGoesToTheSelectScreen()
	{
		string dir = Game.ToMenu();
		// The streak file exists but is empty after reaching the menu, and holds 16 bytes once
		// single_start has run.
		Assert.Equal(0, new System.IO.FileInfo(System.IO.Path.Combine(dir, "moto_login.dat")).Length);
		sys.app.m_gold = 888;
		Game.Find<login>("login").single_start();
		Assert.Equal(16, new System.IO.FileInfo(System.IO.Path.Combine(dir, "moto_login.dat")).Length);
		Game.Frames(2);
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal("888", Game.Find<moto_show>("moto_show").m_gold_label.text);
	}

	[Fact]
	public void StartGameOnTheSelectScreenTakesTheTrackStaminaAndStartsItOrStaysWhenTooLittleIsLeft()
	{
		string dir = Game.ToMenu();
		Game.Find<login>("login").single_start();
		Game.Frames(2);
		sys.app.m_select_map = 4;
		s_map map = sys.app.m_t_map[4];
		sys.app.m_mass = map.m_CutMass - 1;
		// Setting m_time 1000 s ahead keeps any point from coming due, so with m_mass one below
		// m_CutMass, start_game must decline and stay on "select".
		sys.app.m_time = Game.Tick() + 1000;
		Game.Find<moto_show>("moto_show").start_game();
		Game.Frames(2);
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(map.m_CutMass - 1, sys.app.m_mass);

		sys.app.m_mass = 100;
		sys.app.m_time = 0;
		int interval = sys.app.m_t_directer[0].m_date3[sys.app.m_dir[0] - 1];
		Game.Find<moto_show>("moto_show").start_game();
		Assert.Equal(100 - map.m_CutMass, sys.app.m_mass);
		// start_game sets m_time to now plus interval; the one-second range allows for the clock
		// ticking over between the call and Game.Tick().
		Assert.InRange(sys.app.m_time, Game.Tick() + interval - 1, Game.Tick() + interval);
		Game.Frames(2);
		Assert.Equal(map.m_name, Application.loadedLevelName);
		Assert.Equal(8, autodrome.GetInstance().m_motos.Count);
		Assert.True(autodrome.GetInstance().plane_Panel.gameObject.activeSelf);
		long due = sys.app.m_time;
		// Rebooting on the same folder must give back the same m_time, which shows that start_game
		// saved it.
		Game.ToMenu(dir);
		Assert.Equal(due, sys.app.m_time);
	}

	[Fact]
	public void KefuMoreGamesAndUserIdFollowTheSdk()
	{
		foreach (string channel in new[] { "1000000", "0001582", "2000000", "3000000", "0002160", "0000001" })
		{
			Game.Boot();
			// The answer is set after Boot but before any frame runs, so the menu reads it when it
			// starts. Only channel "0000001" shows objKefu.
			AndroidJavaClass.Answers["com.aldenia.gamecenter.sdk.offline.api.SdkAPI.getChannelId"] = channel;
			Assert.True(Program.RunUntil("login", 1000));
			login menu = Game.Find<login>("login");
			Assert.Equal(channel == "0000001", menu.objKefu.activeSelf);
			Assert.False(menu.objMore.activeSelf);
		}

		Game.Boot();
		AndroidJavaClass.Answers["com.aldenia.PaymentSdkV2.PaymentJoy.haveMoreGame"] = true;
		AndroidJavaClass.Answers["com.aldenia.gamecenter.sdk.offline.api.SdkAPI.getUid"] = "10086";
		Assert.True(Program.RunUntil("login", 1000));
		login more = Game.Find<login>("login");
		Assert.True(more.objMore.activeSelf);
		Assert.Equal("玩家ID：10086", more.labUid.text);
		more.OpenKeFu();
		more.OpenMore();
		Assert.Contains("com.aldenia.gamecenter.sdk.offline.api.SdkAPI.showKefu()", AndroidJavaClass.Calls);
		Assert.Contains("com.aldenia.PaymentSdkV2.PaymentJoy.startMoreGame(com.unity3d.player.UnityPlayer.currentActivity)", AndroidJavaClass.Calls);
	}
}
