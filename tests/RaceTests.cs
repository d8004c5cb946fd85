/*
 * Drives races through the Game helper and checks autodrome, moto and sys.app state during setup,
 * countdown, lap, elimination, timed and bonus races. Most tests start a race with
 * Game.Race(index) and skip the countdown with Game.Go. They then move time with Game.Frames or
 * Game.Lap, or set fields directly, and read the outcome after Game.ToResults. RivalFactors is
 * shared by the setup and difficulty tests: it works out each rival's scale factor from its top
 * speed and checks that its other two stats used the same factor.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class RaceTests
{
	/// <summary>
	/// For rivals 1 to 7 the factor is m_max_speed divided by the track's m_ai_Date[0].
	/// Controllability and force must then equal m_ai_Date[1] and m_ai_Date[2] times that factor,
	/// to three decimals: base values 100, 50 and 20 with a top speed of 90 give a factor of 0.9,
	/// so 45 and 18.
	/// </summary>
	static List<float> RivalFactors(s_map map)
	{
		List<float> factors = new List<float>();
		for (int i = 1; i < 8; i++)
		{
			moto rival = Game.Bike(i);
			float f = rival.m_max_speed / map.m_ai_Date[0];
			Assert.Equal(map.m_ai_Date[1] * f, rival.m_controllability, 3);
			Assert.Equal(map.m_ai_Date[2] * f, rival.m_force, 3);
			factors.Add(f);
		}
		return factors;
	}

	[Fact]
	public void SetupPutsEightBikesOnTheSlotsWithTheirStatsItemBoxesAndMarkers()
	{
		autodrome race = Game.Race(0);
		s_map map = sys.app.m_t_map[0];
		Assert.Equal(8, race.m_motos.Count);
		// Bike i must stand exactly on the slot object named swa_i, so all eight slots are filled
		// in index order.
		for (int i = 0; i < 8; i++)
			Assert.Equal(GameObject.Find("swa_" + i).transform.position, Game.Bike(i).transform.position);
		// The player's three stats come from index 1 of m_date2, m_date1 and m_date3 of the bike
		// chosen by m_select_moto.
		s_moto bike = sys.app.m_t_moto[sys.app.m_select_moto];
		moto player = Game.Bike(0);
		Assert.False(player.m_auto);
		Assert.Equal(bike.m_date2[1], player.m_max_speed);
		Assert.Equal(bike.m_date1[1], player.m_controllability);
		Assert.Equal(bike.m_date3[1], player.m_force);
		List<float> factors = RivalFactors(map);
		// Both lists are sorted before comparing, so the rivals may take the track's m_performance
		// values in any order, but they must use each value once. Close lets each pair differ by
		// less than 0.001.
		Assert.Equal(map.m_performance.OrderBy(f => f), factors.OrderBy(f => f), new Close());

		// Six rows of five boxes on the road, 3 apart across it.
		Assert.Equal(30, race.m_items.Count);
		for (int i = 0; i < 30; i++)
		{
			Vector3 box = ((GameObject)race.m_items[i]).transform.position;
			Assert.Equal(0.1f, box.y, 3);
			// A remainder of 0 starts a new row of five, so box 5 is never compared with box 4 in
			// the row before it.
			if (i % 5 > 0)
				Assert.Equal(3f, Vector3.Distance(box, ((GameObject)race.m_items[i - 1]).transform.position), 3);
		}

		// The markers are counted only after one frame has run.
		Game.Frames(1);
		Assert.Equal(8, race.m_unit_points.Count);
		Vector3 marker = ((GameObject)race.m_unit_points[3]).transform.localPosition;
		// A minimap marker's local x and y are the bike's world x and z divided by min_map_size.
		Assert.Equal(Game.Bike(3).transform.position.x / map.min_map_size, marker.x, 3);
		Assert.Equal(Game.Bike(3).transform.position.z / map.min_map_size, marker.y, 3);
		Assert.Equal(GameObject.Find("swa_0").transform.position.z / map.min_map_size, race.m_map_panel.transform.FindChild("qizi").localPosition.y, 3);
	}

	/// <summary>
	/// Because GetHashCode returns the same value for every float, any grouping by hash falls
	/// through to Equals. The 0.001 tolerance is not transitive, so this comparer suits pairwise
	/// sequence checks only.
	/// </summary>
	class Close : IEqualityComparer<float>
	{
		public bool Equals(float a, float b) { return System.Math.Abs(a - b) < 1e-3; }
		public int GetHashCode(float f) { return 0; }
	}

	[Fact]
	public void ATrackWithThreeStarsGetsHarderRivalsEachRace()
	{
		// The callback sets three stars and an m_nandu of 5 before the race is built, and the race
		// raises m_nandu to 6. At that level all seven factors lie in 0.825 to 1.025.
		Game.Race(0, true, () => { sys.app.m_top_star[0] = 3; sys.app.m_nandu = 5; });
		Assert.Equal(6, sys.app.m_nandu);
		Assert.All(RivalFactors(sys.app.m_t_map[0]), f => Assert.InRange(f, 0.825f, 1.025f));
		// Distinct uses exact float equality here, so no two rivals may share a factor.
		Assert.Equal(7, RivalFactors(sys.app.m_t_map[0]).Distinct().Count());

		// Starting from 20, m_nandu stays at 20. Both ends of the factor window move up by 0.075,
		// to 0.9 and 1.1.
		Game.Race(0, true, () => { sys.app.m_top_star[0] = 3; sys.app.m_nandu = 20; });
		Assert.Equal(20, sys.app.m_nandu);
		Assert.All(RivalFactors(sys.app.m_t_map[0]), f => Assert.InRange(f, 0.9f, 1.1f));
	}

	[Fact]
	public void TheCountdownShowsFourThreeTwoOneThenGo()
	{
		autodrome race = Game.Race(0);
		List<string> shown = new List<string>();
		// Only changes of the label text are recorded, so each digit may last any number of
		// frames. 130 frames are enough to reach GO.
		for (int i = 0; i < 130; i++)
		{
			Game.Frames(1);
			if (shown.LastOrDefault() != race.m_start_time_label.text)
				shown.Add(race.m_start_time_label.text);
		}
		Assert.Equal(new[] { "4", "3", "2", "1", "GO" }, shown);
	}

	[Fact]
	public void ALapsRaceCountsLapsShowsTheLastLapAndEndsWithTheResults()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		moto player = Game.Bike(0);
		// Entering the end trigger before any lap has been counted leaves m_arrive at 0.
		Game.Enter(GameObject.Find("end"), player);
		Assert.Equal(0, player.m_arrive);

		Game.Lap(player);
		Assert.Equal(1, player.m_arrive);
		Assert.False(race.m_last.activeSelf);
		// The banner appears only after the second lap.
		Game.Lap(player);
		Assert.Equal(2, player.m_arrive);
		Assert.True(race.m_last.activeSelf);
		Assert.Equal("最后一圈", race.m_last.transform.FindChild("Tip").GetComponent<UILabel>().text);
		// The banner hides itself again within 61 frames.
		Game.Frames(61);
		Assert.False(race.m_last.activeSelf);

		// The third lap finishes the race. One frame later the player is on m_auto and the ranking
		// label is updated.
		Game.Lap(player);
		Game.Frames(1);
		Assert.True(player.m_auto);
		Assert.Equal("排名   1", race.m_ranking_label.text);
		Game.ToResults();
		Assert.False(race.main_panel.gameObject.activeSelf);
		Assert.Equal(1, sys.app.m_now_ranking);
		Assert.True(account.self.Win_true.activeSelf);
	}

	[Fact]
	public void EliminationPutsOutTheRearmostRivalEachPeriodAndEndsWhenThePlayerIsLast()
	{
		autodrome race = Game.Race(1);
		s_map map = sys.app.m_t_map[1];
		Game.Go();
		// Laps don't end an elimination race, however many a fast bike rides.
		for (int i = 0; i < 10; i++)
			Game.Lap(Game.Bike(0));
		// A count of -10 puts bike 5 behind every other bike, which makes it the rearmost.
		Game.Bike(5).m_count = -10;
		// The loop stops 0.1 s before the first elimination time, tt_time + ft_time, or after 3000
		// frames. The bike must still be in the race at that point and gone three frames later,
		// together with its minimap marker.
		for (int i = 0; i < 3000 && race.m_time < map.tt_time + map.ft_time - 0.1f; i++)
			Game.Frames(1);
		Assert.True(Game.Bike(5).gameObject.activeSelf);
		Game.Frames(3);
		Assert.False(Game.Bike(5).gameObject.activeSelf);
		Assert.False(((GameObject)race.m_unit_points[5]).activeSelf);
		Assert.True(race.m_last.activeSelf);
		Assert.Equal("第7名已被淘汰", race.m_last.transform.FindChild("Tip").GetComponent<UILabel>().text);

		Game.Bike(0).m_count = -10;
		// The second period ends at tt_time * 2 + ft_time. With the player now last, the player is
		// switched to m_auto within six frames. Six rivals are left, because bike 5 is already
		// out.
		for (int i = 0; i < 3000 && race.m_time < map.tt_time * 2 + map.ft_time - 0.1f; i++)
			Game.Frames(1);
		Assert.False(Game.Bike(0).m_auto);
		Game.Frames(6);
		Assert.True(Game.Bike(0).m_auto);
		Assert.Equal(6, Enumerable.Range(1, 7).Count(i => race.m_motos[i].activeSelf));
		Game.ToResults();
		Assert.Equal(8, sys.app.m_now_ranking);
		Assert.True(account.self.Win_false.activeSelf);
	}

	[Fact]
	public void EliminationPutsOutTheRearmostOfTwoRivalsOnTheSameLapAndWaypoint()
	{
		autodrome race = Game.Race(1);
		Game.Go();
		moto near = Game.Bike(3), far = Game.Bike(5);
		// Both bikes have the same count, the same waypoint and the same target at the origin.
		// Only their distance to the target differs.
		foreach (moto m in new[] { near, far })
		{
			m.m_count = -10;
			m.m_point_id = 4;
			m.m_target_pos = new Vector3(0, 0, 0);
		}
		near.transform.position = new Vector3(0, 0, 10);
		far.transform.position = new Vector3(0, 0, 20);
		// TaoTai is called directly, without running frames. The bike 20 units from the target is
		// put out and the one 10 units away stays.
		race.TaoTai();
		Assert.True(near.gameObject.activeSelf);
		Assert.False(far.gameObject.activeSelf);
	}

	[Fact]
	public void ATimedRaceRanksByTheTimeToSpare()
	{
		// The clock value at the finish decides the rank: 0 gives 1, 52 gives 2 and 57 gives 3. A
		// fresh race is built for each run.
		foreach (var run in new[] { new { clock = 0f, rank = 1 }, new { clock = 52f, rank = 2 }, new { clock = 57f, rank = 3 } })
		{
			autodrome race = Game.Race(2);
			Game.Go();
			race.m_time = run.clock;
			Game.Lap(Game.Bike(0));
			Game.Lap(Game.Bike(0));
			Game.ToResults();
			Assert.Equal(run.rank, sys.app.m_now_ranking);
		}

		autodrome late = Game.Race(2);
		Game.Go();
		// Setting the clock 0.05 s before xianshi_time lets three frames run out the time limit.
		// The label then reads 0 seconds and the player ranks 7.
		late.m_time = sys.app.m_t_map[2].xianshi_time - 0.05f;
		Game.Frames(3);
		Assert.Equal("计时：0 秒", late.m_time_label.text);
		Game.ToResults();
		Assert.Equal(7, sys.app.m_now_ranking);
	}

	[Fact]
	public void ABonusRaceHasNoItemBoxesShowsItsBannerAndEndsFirstAtItsTime()
	{
		autodrome race = Game.Race(3);
		Assert.Empty(race.m_items);
		Game.Go();
		Assert.True(race.m_last.activeSelf);
		// The banner's san component must be in state 2 once the race starts.
		Assert.Equal(2, race.m_last.GetComponent<san>().nowState);
		// Reaching fl_time puts the player on m_auto and gives first place.
		race.m_time = sys.app.m_t_map[3].fl_time - 0.05f;
		Game.Frames(3);
		Assert.True(Game.Bike(0).m_auto);
		Game.ToResults();
		Assert.Equal(1, sys.app.m_now_ranking);
		Assert.True(account.self.Win_true.activeSelf);
	}
}
