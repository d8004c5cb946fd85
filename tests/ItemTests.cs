/*
 * Checks the three race items and the pickups on track 0. Item buttons with no stock only open
 * Tip_panel, a missile has a set lifetime and stops the rival it homes on, a mine spares its
 * owner, and boost raises the speed cap for a time, as does the add_speed pad. Item boxes hand out
 * one item and come back after a delay. Stocks are set directly on sys.app before each release.
 */
using UnityEngine;
using Xunit;

public class ItemTests
{
	[Fact]
	public void AnItemButtonWithNoneLeftOpensTheTipPanelOnly()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		race.release_item_daodan();
		race.release_item_dilei();
		race.release_item_jiasu();
		Assert.True(race.Tip_panel.gameObject.activeSelf);
		Assert.Equal(0, sys.app.m_item_0 + sys.app.m_item_1 + sys.app.m_item_2);
		Assert.Equal(0f, Game.Bike(0).m_add_speed_time);
		Game.Frames(1);
		Assert.Null(GameObject.Find("missile(Clone)"));
		Assert.Null(GameObject.Find("use_boom(Clone)"));
	}

	[Fact]
	public void AMissileHomesOnARivalAheadAndStopsItOrExplodesAfterFiveSeconds()
	{
		autodrome race = Game.Race(0);
		sys.app.m_item_0 = 2;
		// This release comes before Game.Go, during the countdown, and the label under m_bomb
		// shows the m_item_0 count.
		race.release_item_daodan();
		Assert.Equal(1, sys.app.m_item_0);
		Assert.Equal("1", race.m_bomb.transform.FindChild("Label").GetComponent<UILabel>().text);
		GameObject missile = GameObject.Find("missile(Clone)");
		Assert.Equal(Game.Bike(0).transform.position, missile.transform.position);
		// The missile must still exist after 148 frames and be destroyed by frame 152, which
		// brackets its lifetime.
		Game.Frames(148);
		Assert.True(missile);
		Game.Frames(4);
		Assert.False(missile);

		Game.Go();
		Game.Frames(60);
		moto player = Game.Bike(0);
		moto target = Game.Bike(5);
		float heading = player.transform.eulerAngles.y * Mathf.PI / 180;
		// heading is the player's yaw in radians. Sin gives x and cos gives z, so the target sits
		// 40 units ahead of the player, 0.2 rad off to one side.
		target.transform.position = player.transform.position + new Vector3(Mathf.Sin(heading + 0.2f), 0, Mathf.Cos(heading + 0.2f)) * 40;
		race.release_item_daodan();
		missile = GameObject.Find("missile(Clone)");
		// This steps at most one second, in 0.01 s frames, until the missile is gone; this launch
		// spends the one missile left from the first.
		for (int i = 0; i < 100 && missile; i++)
			Game.Frames(1, 0.01f);
		Assert.False(missile);
		Assert.Equal(0f, target.m_speed);
		Assert.InRange(Vector3.Distance(missile.transform.position, target.transform.position), 0, 2);
	}

	[Fact]
	public void AMineStopsTheRiderWhoEntersItButNotItsOwner()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		Game.Frames(30);
		sys.app.m_item_1 = 1;
		race.release_item_dilei();
		GameObject mine = GameObject.Find("use_boom(Clone)");
		Assert.Equal(Game.Bike(0).transform.position.y - 0.8f, mine.transform.position.y, 3);
		// The owner running over its own mine must neither lose speed nor remove the mine.
		Game.Enter(mine, Game.Bike(0));
		Game.Frames(1);
		Assert.True(mine);
		Assert.True(Game.Bike(0).m_speed > 0);

		moto rival = Game.Bike(3);
		// A rival is stopped at once, inside the message call, and the mine is gone by the next
		// frame.
		Game.Enter(mine, rival);
		Assert.Equal(0f, rival.m_speed);
		Game.Frames(1);
		Assert.False(mine);
	}

	[Fact]
	public void BoostRaisesTheSpeedCapForTwoSecondsAndTheBoostPadGivesIt()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		moto player = Game.Bike(0);
		sys.app.m_item_2 = 1;
		race.release_item_jiasu();
		Assert.Equal(player.m_max_speed, player.m_speed);
		Assert.Equal(2f, player.m_add_speed_time);
		Game.Frames(45);
		// After 45 frames the speed must be above the normal cap: between 1.2 times m_max_speed
		// and 1.6 times m_max_speed plus 1.
		Assert.InRange(player.m_speed, player.m_max_speed * 1.2f, player.m_max_speed * 1.6f + 1);
		Assert.True(player.transform.FindChild("moto_bady").GetChild(0).GetChild(0).FindChild("speedup").gameObject.activeSelf);
		Game.Frames(20);
		Assert.True(player.m_add_speed_time <= 0);
		Assert.False(player.transform.FindChild("moto_bady").GetChild(0).GetChild(0).FindChild("speedup").gameObject.activeSelf);

		Game.Enter(GameObject.Find("add_speed"), Game.Bike(2));
		Assert.Equal(2f, Game.Bike(2).m_add_speed_time);
	}

	[Fact]
	public void ItemBoxesGiveThePlayerAnItemNearByAndARivalOnEnteringThenComeBack()
	{
		autodrome race = Game.Race(0);
		moto player = Game.Bike(0);
		GameObject box = (GameObject)race.m_items[0];
		// Entering the box as the player only switches on its first child. The item itself comes
		// when the bike is placed over the box for a frame.
		Game.Enter(box, player);
		Assert.True(box.transform.GetChild(0).gameObject.activeSelf);

		player.transform.position = box.transform.position + new Vector3(0, 0.8f, 0);
		Game.Frames(1);
		Assert.InRange(player.m_item_id, 1, 3);
		int[] counts = { sys.app.m_item_0, sys.app.m_item_1, sys.app.m_item_2 };
		// m_item_id runs from 1 to 3 and picks m_item_0, m_item_1 or m_item_2 by index. For
		// example, id 2 means m_item_1 is now 1 and the other two stay 0.
		Assert.Equal(1, counts[player.m_item_id - 1]);
		Assert.Equal(1, counts[0] + counts[1] + counts[2]);
		string[] buttons = { "release_missile", "release_boom", "release_upspeed" };
		Assert.True(race.m_item_panel.transform.FindChild(buttons[player.m_item_id - 1]).gameObject.activeSelf);
		Game.Frames(1);
		Assert.Equal(counts[1].ToString(), race.m_missile.transform.FindChild("Label").GetComponent<UILabel>().text);
		Assert.False(box.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(box.GetComponent<SphereCollider>().enabled);
		Game.Frames(151);
		Assert.True(box.transform.GetChild(1).gameObject.activeSelf);
		Assert.True(box.GetComponent<SphereCollider>().enabled);

		moto rival = Game.Bike(6);
		GameObject other = (GameObject)race.m_items[7];
		Game.Enter(other, rival);
		Assert.InRange(rival.m_item_id, 1, 3);
		Assert.InRange(rival.m_release_time, 5, 9);
		Assert.False(other.transform.GetChild(0).gameObject.activeSelf);
		Assert.False(other.GetComponent<SphereCollider>().enabled);
	}
}
