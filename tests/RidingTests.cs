/*
 * Checks the feel of a race: how the player accelerates and how the speed bar and label follow,
 * steering by tilt or by buttons, which triggers stop a bike, and how the AI keeps rivals near the
 * player. Each test builds a race and calls Game.Go before riding.
 */
using UnityEngine;
using Xunit;

public class RidingTests
{
	[Fact]
	public void ThePlayerSpeedsUpToItsTopSpeedAndTheBarAndLabelFollow()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		moto player = Game.Bike(0);
		Game.Frames(10);
		float speed = player.m_speed;
		// After ten frames the player is moving, but at no more than half its top speed.
		Assert.InRange(speed, 1f, player.m_max_speed / 2);
		Game.Frames(1);
		// The label shows twice the speed, truncated: a speed of 30.6 gives "61KM/H".
		Assert.Equal((int)(speed * 2) + "KM/H", race.m_speed_label.text);
		int lit = 0;
		for (int i = 0; i < 10; i++)
			if (race.m_speed_bar.transform.FindChild("Sprite" + i).gameObject.activeSelf)
				lit = i + 1;
		// The lit count is (int)(10 * speed / max) + 1: at 35% of top speed, 4 of the 10 sprites
		// are lit.
		Assert.Equal((int)(10 * speed / player.m_max_speed) + 1, lit);

		Game.Frames(150);
		Assert.InRange(player.m_speed, player.m_max_speed - 2, player.m_max_speed + 1);
	}

	[Fact]
	public void ThePlayerSteersByTiltOrByTheButtons()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		moto player = Game.Bike(0);
		// A tilt of 0.5 on x turns right at -90 and leans the bike to negative z. Reversing the
		// tilt leans it the other way.
		Engine.acceleration = new Vector3(0.5f, 0, 0);
		Game.Frames(15);
		Assert.Equal(-90f, player.m_rotateSpeed);
		Assert.True(player.m_moto_angle.z < 0);
		Engine.acceleration = new Vector3(-0.5f, 0, 0);
		Game.Frames(30);
		Assert.True(player.m_moto_angle.z > 0);

		race.controller_game();
		race.controller_release();
		Game.Frames(30);
		Assert.Equal(0f, player.m_rotateSpeed);
		// Holding right ramps to between -m_max-4 and -m_max. Pressing left changes the value
		// within one frame.
		race.controller_right();
		Game.Frames(30);
		Assert.InRange(player.m_rotateSpeed, -player.m_max - 4, -player.m_max);
		float held = player.m_rotateSpeed;
		race.controller_left();
		Game.Frames(1);
		Assert.True(player.m_rotateSpeed > held);
		race.controller_release();
		Game.Frames(30);
		race.controller_left();
		Game.Frames(30);
		Assert.InRange(player.m_rotateSpeed, player.m_max, player.m_max + 4);
	}

	[Fact]
	public void ABikeThatAnotherBikeRunsIntoStopsButOtherTriggersDoNotStopIt()
	{
		Game.Race(0);
		Game.Go();
		Game.Frames(30);
		moto player = Game.Bike(0);
		float speed = player.m_speed;
		Assert.True(speed > 0);
		// An add_speed trigger leaves the speed as it was. Another bike's CharacterController sets
		// it to 0.
		player.gameObject.SendMessage("OnTriggerEnter", GameObject.Find("add_speed").GetComponent<Collider>());
		Assert.Equal(speed, player.m_speed);
		player.gameObject.SendMessage("OnTriggerEnter", Game.Bike(1).GetComponent<CharacterController>());
		Assert.Equal(0, player.m_speed);
	}

	[Fact]
	public void RivalsGoRoundTheLoopAndAreHeldNearThePlayer()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		moto rival = Game.Bike(4);
		// A rival aims at the waypoint after its m_point_id.
		Assert.Equal(((GameObject)race.m_points[rival.m_point_id + 1]).transform.position, rival.m_target_pos);
		float top = rival.m_max_speed;
		// One count ahead of the player gives 0.95 of the rival's top speed, one count behind
		// gives 1.05, and an equal count restores it.
		rival.m_count = Game.Bike(0).m_count + 1;
		Game.Frames(1);
		Assert.Equal(top * 0.95f, rival.m_max_speed, 3);
		rival.m_count = Game.Bike(0).m_count - 1;
		Game.Frames(1);
		Assert.Equal(top * 1.05f, rival.m_max_speed, 3);
		rival.m_count = Game.Bike(0).m_count;
		Game.Frames(1);
		Assert.Equal(top, rival.m_max_speed, 3);

		// The player is put on m_auto so that it keeps pace while every rival completes at least
		// one count in 900 frames.
		Game.Bike(0).m_auto = true;
		Game.Frames(900);
		for (int i = 1; i < 8; i++)
			Assert.True(Game.Bike(i).m_count >= 1, "player" + i + " has not gone round");
	}
}
