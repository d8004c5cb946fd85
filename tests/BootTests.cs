/*
 * Starts the game on fresh temp save folders through Program and the Game helpers. It checks the
 * first-run record and its reload after save(), the m_mass credited for seconds spent away, and
 * the loading screen's tip, its growing bar and the hand-off to "login".
 */
using System.IO;
using UnityEngine;
using Xunit;

public class BootTests
{
	[Fact]
	public void FirstRunSavesTheNewPlayerAndALaterRunReadsItBack()
	{
		string dir = Game.NewFolder();
		Assert.Equal(0, Program.Main(new[] { dir }));
		Assert.Equal("login", Application.loadedLevelName);
		Assert.Equal(1000, sys.app.m_gold);
		Assert.Equal(100, sys.app.m_mass);
		Assert.True(File.Exists(Path.Combine(dir, "SaveBraraFen.dat")));

		// Game.ToMenu on the same folder boots again and reads the save file, so the changed gold
		// shows that save() wrote it.
		sys.app.m_gold = 4321;
		sys.app.save();
		Game.ToMenu(dir);
		Assert.Equal(4321, sys.app.m_gold);
		Assert.Equal(2, sys.app.m_moto_leve[0]);
		Assert.Equal(2, sys.app.m_dir[0]);
		Assert.Equal(1, (int)sys.app.m_autodrome[0]);
		Assert.Equal(0, (int)sys.app.m_autodrome[1]);
	}

	[Fact]
	public void ALaterRunCreditsStaminaForTheTimeAway()
	{
		string dir = Game.ToMenu();
		int interval = sys.app.m_t_directer[0].m_date3[sys.app.m_dir[0] - 1];
		sys.app.m_mass = 50;
		sys.app.m_time = sys.app.get_tick() - 600;
		sys.app.save();

		Game.Boot(dir);
		Game.Frames(1);
		// load() credits the time away; the point due at m_time itself comes from the same frame's Update.
		Assert.Equal(50 + 600 / interval + 1, sys.app.m_mass);
	}

	[Fact]
	public void LoadingShowsATipAndGrowsItsBarThenLoadsTheRequestedScene()
	{
		Game.Boot();
		Game.Frames(1);
		Assert.Equal("loading", Application.loadedLevelName);
		Game.Frames(1);
		loading screen = Game.Find<loading>("loading");
		Assert.Contains(screen.m_tip.text, sys.app.m_commons.Values);
		Assert.Equal(80, screen.m_prograss.width);

		Game.Frames(38);
		// 1280 * 39 / 30 is integer arithmetic and gives 1664, and 1664 / 2.6f is 640, so after
		// these 38 frames the bar must be 640 wide, within 2.
		Assert.InRange(screen.m_prograss.width, 1280 * 39 / 30 / 2.6f - 2, 1280 * 39 / 30 / 2.6f + 2);
		Assert.Equal("loading", Application.loadedLevelName);

		Game.Frames(42);
		Assert.Equal("login", Application.loadedLevelName);
		Assert.Equal(0.5f, sys.app.m_load_time);
	}
}
