/*
 * Runs one race through its on-screen controls and the Escape key. It checks the player bike's
 * m_dir, the m_controller and m_sound toggles in sys.app, the pause and main panels, a restart,
 * and the return to "select".
 */
using UnityEngine;
using Xunit;

public class ControlsTests
{
	[Fact]
	public void RaceControlsSteerToggleSettingsPauseRestartAndLeave()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		race.controller_left();
		Assert.Equal(1, Game.Bike(0).m_dir);
		race.controller_right();
		Assert.Equal(2, Game.Bike(0).m_dir);
		race.controller_release();
		Assert.Equal(0, Game.Bike(0).m_dir);

		race.controller_game();
		Assert.Equal(1, sys.app.m_controller);
		Assert.True(race.m_left_button.gameObject.activeSelf && race.m_right_button.gameObject.activeSelf);
		race.controller_game();
		Assert.Equal(0, sys.app.m_controller);
		Assert.False(race.m_left_button.gameObject.activeSelf || race.m_right_button.gameObject.activeSelf);
		race.sound_game();
		Assert.Equal(0, sys.app.m_sound);
		race.sound_game();
		Assert.Equal(1, sys.app.m_sound);

		Engine.Press(KeyCode.Escape);
		Game.Frames(1);
		Assert.True(race.pause_panel.gameObject.activeSelf);
		Assert.False(race.main_panel.gameObject.activeSelf);
		// While the race is paused, a rival bike's position must stay exactly the same over ten
		// frames.
		Vector3 held = Game.Bike(3).transform.position;
		Game.Frames(10);
		Assert.Equal(held, Game.Bike(3).transform.position);
		Engine.Press(KeyCode.Escape);
		Game.Frames(1);
		Assert.False(race.pause_panel.gameObject.activeSelf);
		Assert.True(race.main_panel.gameObject.activeSelf);

		Game.Frames(60);
		// Restart sets the race clock to zero and puts each of the eight bikes back on its swa_
		// start marker with no speed.
		race.restart_game();
		Assert.Equal(0f, race.m_start_time);
		for (int i = 0; i < 8; i++)
		{
			Assert.Equal(GameObject.Find("swa_" + i).transform.position, Game.Bike(i).transform.position);
			Assert.Equal(0f, Game.Bike(i).m_speed);
		}

		race.select_menu();
		Game.Frames(1);
		Assert.Equal("select", Application.loadedLevelName);
	}
}
