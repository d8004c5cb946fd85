/*
 * Covers the daily login reward. moto_login.dat in the data folder holds an Int64 tick, an Int32
 * day of the month and an Int32 streak index, in that order. WriteLogin writes this layout and the
 * award test reads it back. HighlightedDay finds the only day_ panel drawn at alpha 1.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

public class RewardTests
{
	/// <summary>
	/// The write order must match the read order in the award test and in the game's loader.
	/// </summary>
	static void WriteLogin(string dir, long time, int reward)
	{
		Directory.CreateDirectory(dir);
		using (BinaryWriter w = new BinaryWriter(File.Create(Path.Combine(dir, "moto_login.dat"))))
		{
			w.Write(time);
			w.Write(DateTime.Now.Day);
			w.Write(reward);
		}
	}

	static int HighlightedDay()
	{
		int day = -1;
		for (int i = 0; i < 7; i++)
		{
			float alpha = Game.Find<UIPanel>("day_" + i).alpha;
			// Every day panel must be at alpha 1 or alpha 0.2. If more than one is at 1, the last
			// one is returned.
			Assert.True(alpha == 1f || alpha == 0.2f);
			if (alpha == 1f)
				day = i;
		}
		return day;
	}

	[Fact]
	public void AwardAdvancesTheStreakAndSavesBothFiles()
	{
		string dir = Game.ToMenu();
		Assert.Equal(0, HighlightedDay());

		sys.app.m_gold = 2500;
		Game.Find<login>("login").award();
		// Unity's bool conversion treats a missing object as false, so the reward panel must be
		// gone after award.
		Assert.False(GameObject.Find("reward_panel"));
		using (BinaryReader r = new BinaryReader(File.OpenRead(Path.Combine(dir, "moto_login.dat"))))
		{
			Assert.InRange(r.ReadInt64(), Game.Tick() - 2, Game.Tick());
			Assert.Equal(DateTime.Now.Day, r.ReadInt32());
			Assert.Equal(1, r.ReadInt32());
		}

		Game.ToMenu(dir);
		Assert.Equal(2500, sys.app.m_gold);
		Assert.Equal(1, HighlightedDay());
	}

	[Fact]
	public void TheStreakStartsOverAfterTwoDaysAndStopsAtDaySix()
	{
		string dir = Game.NewFolder();
		// 172801 s is one second more than two days, so a stored streak of 4 starts over at day 0.
		WriteLogin(dir, Game.Tick() - 172801, 4);
		Game.ToMenu(dir);
		Assert.Equal(0, HighlightedDay());

		// A login 60 s ago with a stored 9 highlights day 6, the last of the seven days.
		WriteLogin(dir, Game.Tick() - 60, 9);
		Game.ToMenu(dir);
		Assert.Equal(6, HighlightedDay());
	}
}
