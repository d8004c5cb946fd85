/*
 * Walks the first-race tutorial through its four steps and checks that it is stored as done. The
 * race is started with Game.Track from the menu. Shown reads which Step panel is active, and
 * StepUntil runs frames until a step appears, for up to 1000 frames.
 */
using UnityEngine;
using Xunit;

public class TutorialTests
{
	static bool Shown(autodrome race, int step)
	{
		return race.teach_panel.transform.FindChild("Step" + step).gameObject.activeSelf;
	}

	static void StepUntil(System.Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
			Game.Frames(1);
		Assert.True(done());
	}

	[Fact]
	public void TheFirstRaceTeachesMissileMineAndBoostThenSavesThatItIsDone()
	{
		string dir = Game.ToMenu();
		autodrome race = Game.Track(0);
		// The tutorial starts with one of each item.
		Assert.Equal(new[] { 1, 1, 1 }, new[] { sys.app.m_item_0, sys.app.m_item_1, sys.app.m_item_2 });
		StepUntil(() => Shown(race, 0));
		// During step 0 the missile is not used up, and pause is blocked.
		race.release_item_daodan();
		race.pause_game();
		Assert.Equal(1, sys.app.m_item_0);
		Assert.False(race.pause_panel.gameObject.activeSelf);

		StepUntil(() => Shown(race, 1));
		float clock = race.m_start_time;
		// While step 1 is shown, m_start_time does not move.
		Game.Frames(60);
		Assert.Equal(clock, race.m_start_time);
		race.release_item_daodan();
		Assert.Equal(0, sys.app.m_item_0);

		StepUntil(() => Shown(race, 2));
		// Step 2 hides step 1. Firing the missile again is harmless, since none are left.
		Assert.False(Shown(race, 1));
		race.release_item_daodan();
		Game.Frames(60);
		race.release_item_dilei();
		Assert.Equal(0, sys.app.m_item_1);

		StepUntil(() => Shown(race, 3));
		// Step 3 shows the one boost left.
		Assert.Equal("1", race.teach_panel.transform.FindChild("Step3").FindChild("GameObject").FindChild("upspeed").FindChild("Label").GetComponent<UILabel>().text);
		Game.Frames(60);
		race.release_item_jiasu();
		// Using the boost ends the tutorial, sets m_teaching to 1 and enables all four controls.
		Game.Frames(1);
		Assert.False(Shown(race, 3));
		Assert.Equal(1, sys.app.m_teaching);
		Assert.True(race.pauseCan && race.daodanCan && race.dileiCan && race.jiasuCan);

		// After reloading, m_teaching is still 1, and a later race on track 0 shows no tutorial
		// and grants no items.
		Game.ToMenu(dir);
		Assert.Equal(1, sys.app.m_teaching);
		autodrome later = Game.Track(0);
		Game.Frames(400);
		Assert.False(later.teach_panel.gameObject.activeSelf);
		Assert.Equal(0, sys.app.m_item_0 + sys.app.m_item_1 + sys.app.m_item_2);
	}
}
