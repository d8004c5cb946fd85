/*
 * Checks sys.app's refill and clamping of m_mass, the m_sound switch for effects against music,
 * and main_game's time formats.
 */
using UnityEngine;
using Xunit;

public class StaminaSoundTests
{
	[Fact]
	public void StaminaRefillsOnePointAnIntervalAndStaysWithinZeroToHundred()
	{
		Game.ToMenu();
		int interval = sys.app.m_t_directer[0].m_date3[sys.app.m_dir[0] - 1];
		sys.app.m_mass = 90;
		// Setting m_time one tick in the past makes it due: one frame adds a single point and
		// moves m_time one interval ahead, and five more frames add nothing.
		sys.app.m_time = sys.app.get_tick() - 1;
		Game.Frames(1);
		Assert.Equal(91, sys.app.m_mass);
		Assert.InRange(sys.app.m_time, Game.Tick() + interval - 1, Game.Tick() + interval);
		Game.Frames(5);
		Assert.Equal(91, sys.app.m_mass);

		// Values outside 0 to 100 are clamped on the next frame: 130 becomes 100 and -4 becomes 0.
		sys.app.m_mass = 130;
		Game.Frames(1);
		Assert.Equal(100, sys.app.m_mass);
		sys.app.m_mass = -4;
		Game.Frames(1);
		Assert.Equal(0, sys.app.m_mass);
	}

	[Fact]
	public void SoundOffSkipsEffectsButNotMusic()
	{
		Game.ToMenu();
		// With m_sound at 0, all three effect calls leave their sources silent, but play_mus still
		// plays.
		sys.app.m_sound = 0;
		sys.app.play_sound("sound/hff_win");
		sys.app.play_OneShotSound("sound/hff_win");
		sys.app.play_ZHYQ("sound/hff_zuihouyiquan");
		Assert.False(sys.app.m_play_sound.isPlaying || sys.app.m_play_zhyq.isPlaying);
		sys.app.play_mus("sound/hff_game_bgm");
		Assert.Equal("hff_game_bgm", sys.app.m_play_mus.clip.name);
		Assert.True(sys.app.m_play_mus.isPlaying);

		sys.app.m_sound = 1;
		sys.app.play_sound("sound/hff_win");
		sys.app.play_ZHYQ("sound/hff_zuihouyiquan");
		Assert.Equal("hff_win", sys.app.m_play_sound.clip.name);
		Assert.True(sys.app.m_play_sound.isPlaying && sys.app.m_play_zhyq.isPlaying);
	}

	[Fact]
	public void TimeTexts()
	{
		Game.Boot();
		Assert.Equal("02:05", main_game.self.get_time_text(125));
		// Minutes wrap past an hour: 3725 s is 62 min 5 s and also shows "02:05".
		Assert.Equal("02:05", main_game.self.get_time_text(3725));
		// 65.37 s gives 1 minute, 5 seconds and 37 hundredths.
		Assert.Equal("01:05:37", main_game.self.get_time_text_min(65.37f));
	}
}
