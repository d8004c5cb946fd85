/*
 * Checks what the results screen and its buttons do after a race: gold, records and track opening
 * after a win, the records kept after a loss, the cost of a restart, the two ways the shop can
 * buy, the navigation buttons and the back key. Win rides m_round laps on the selected track, and
 * Lose sets the race clock to xianshi_time so the race times out. Back presses Escape and runs one
 * frame so the key is handled. AndroidJavaClass.Calls holds the Java calls the game makes, and the
 * tests read it to check logging and payment requests.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class ResultsTests
{
	/// <summary>
	/// Win reads the track from m_select_map, so it must be called after Game.Race has set up a
	/// race.
	/// </summary>
	static void Win()
	{
		Game.Go();
		for (int i = 0; i < sys.app.m_t_map[sys.app.m_select_map].m_round; i++)
			Game.Lap(Game.Bike(0));
		Game.ToResults();
	}

	static void Lose()
	{
		Game.Go();
		// autodrome.GetInstance is used because Lose is not given the race it acts on.
		autodrome.GetInstance().m_time = sys.app.m_t_map[sys.app.m_select_map].xianshi_time;
		Game.ToResults();
	}

	static void Back()
	{
		// Back needs one frame after the key press for the key to be handled.
		Engine.Press(KeyCode.Escape);
		Game.Frames(1);
	}

	[Fact]
	public void AWinPaysTheRewardWithTheRiderBonusRecordsItOpensTheNextTrackAndLogsIt()
	{
		// The callback stores a best score of 1 for track 0 before the race. That value is still 1
		// after the win.
		Game.Race(0, true, () => sys.app.m_top_score[0] = 1f);
		Win();
		int reward = sys.app.m_t_map[0].m_reward[0];
		// The bonus is a percentage taken from m_date2 of m_t_directer[0] at index m_dir[0]-1,
		// applied to the reward and truncated. For example, 15 on a reward of 200 gives (int)(15 *
		// 200 * 0.01) = 30, so gold goes from 1000 to 1230 and the label reads "200+30".
		int bonus = (int)(sys.app.m_t_directer[0].m_date2[sys.app.m_dir[0] - 1] * reward * 0.01f);
		Assert.Equal(1000 + reward + bonus, sys.app.m_gold);
		Assert.Equal(reward + "+" + bonus, account.self.m_gold_label_jl.text);
		Assert.Equal(1f, (float)sys.app.m_top_score[0]);
		Assert.Equal(3, (int)sys.app.m_top_star[0]);
		Assert.Equal(1, (int)sys.app.m_autodrome[1]);
		Assert.Equal(1, WinControl.self.win_index);
		string log = AndroidJavaClass.Calls.Last();
		// The log entry carries the reward and bonus joined by "_" in its coin field.
		Assert.StartsWith("com.aldenia.gamecenter.sdk.offline.api.SdkAPI.addRechargeLogT({\"logid\":1,\"result\":1,\"deadRoadName\":0,\"HeroID\":\"0_2_0_2\",\"itemCosts\":\"0_0_0\",\"coin\":\"" + reward + "_" + bonus + "\"", log);

		// After reloading from the data folder, gold, stars and the opened track must still hold
		// their values.
		Game.ToMenu(Engine.persistentDataPath);
		Assert.Equal(1000 + reward + bonus, sys.app.m_gold);
		Assert.Equal(3, (int)sys.app.m_top_star[0]);
		Assert.Equal(1, (int)sys.app.m_autodrome[1]);
	}

	[Fact]
	public void ALossPaysNothingButKeepsAFirstTime()
	{
		// A loss on track 2 leaves gold at 1000, gives no stars and does not open track 3. The
		// race score is still stored as the best for the track.
		Game.Race(2);
		Lose();
		Assert.Equal(7, sys.app.m_now_ranking);
		Assert.True(account.self.Win_false.activeSelf);
		Assert.False(account.self.Win_true.activeSelf);
		Assert.Equal(1000, sys.app.m_gold);
		Assert.Equal(0, (int)sys.app.m_top_star[2]);
		Assert.Equal(0, (int)sys.app.m_autodrome[3]);
		Assert.Equal(sys.app.m_now_score, (float)sys.app.m_top_score[2]);
		Assert.True(sys.app.m_now_score > 0);
		Assert.Contains("\"logid\":1,\"result\":0,", AndroidJavaClass.Calls.Last());
	}

	[Fact]
	public void RestartCostsTheTrackStaminaOrOpensTheStaminaShop()
	{
		Game.Race(0);
		s_map map = sys.app.m_t_map[0];
		// The interval comes from m_date3 of m_t_directer[0] at index m_dir[0]-1.
		int interval = sys.app.m_t_directer[0].m_date3[sys.app.m_dir[0] - 1];
		// A restart takes the track's m_CutMass from 100 and sets m_time one interval ahead. Two
		// frames later the track level is loaded again with a new autodrome.
		account.self.restart_game();
		Assert.Equal(100 - map.m_CutMass, sys.app.m_mass);
		Assert.InRange(sys.app.m_time, Game.Tick() + interval - 1, Game.Tick() + interval);
		Assert.True(account.self.mask.activeSelf);
		autodrome first = autodrome.GetInstance();
		Game.Frames(2);
		Assert.NotSame(first, autodrome.GetInstance());
		Assert.Equal(map.m_name, Application.loadedLevelName);

		// With m_mass_cut at 0, a restart still takes m_CutMass.
		sys.app.m_mass_cut = 0;
		account.self.restart_game();
		Assert.Equal(100 - map.m_CutMass, sys.app.m_mass);
		Game.Frames(2);

		// One point short of the cost, the shop opens and shows "n/100" with its buy button.
		// m_mass stays unchanged even after frames run.
		sys.app.m_mass = map.m_CutMass - 1;
		account.self.restart_game();
		GameObject shop = account.self.ShopTiLi;
		Assert.True(shop.activeSelf);
		Assert.Equal(map.m_CutMass - 1 + "/100", shop.transform.FindChild("Stretch").FindChild("Tili_Label").GetComponent<UILabel>().text);
		Assert.True(shop.transform.FindChild("Stretch").FindChild("AddButton").FindChild("Background_buy").gameObject.activeSelf);
		Assert.False(shop.transform.FindChild("Stretch").FindChild("AddButton").FindChild("tips").gameObject.activeSelf);
		Game.Frames(2);
		Assert.Equal(map.m_CutMass - 1, sys.app.m_mass);
	}

	[Fact]
	public void TheStaminaShopBuysWithGoldOrAsksTheSdkForAPurchase()
	{
		Game.Race(0);
		// With 1000 gold, BuyTiLi spends all of it and raises m_mass from 50 to 80, logging entry
		// 2.
		sys.app.m_mass = 50;
		account.self.BuyTiLi();
		Assert.Equal(0, sys.app.m_gold);
		Assert.Equal(80, sys.app.m_mass);
		Assert.Contains("{\"logid\":2,\"itemId\":1,\"HeroID\":\"0_0_0\"}", AndroidJavaClass.Calls.Last());

		// With no gold left, the purchase is sent as payment id 14. m_mass changes only when
		// handleResult("1") reports success, after which gold is 49000 and m_mass is 100.
		account.self.BuyTiLi();
		Assert.Equal(14, PayManager.nowPayId);
		Assert.Equal("com.aldenia.PaymentSdkV2.PaymentJoy.doCharge(9)", AndroidJavaClass.Calls.Last());
		Assert.Equal(80, sys.app.m_mass);
		JavaInterface.self.handleResult("1");
		Assert.Equal(49000, sys.app.m_gold);
		Assert.Equal(100, sys.app.m_mass);

		Game.Frames(1);
		// At 100, BuyTiLi only opens m_MaxTL_Panel.
		account.self.BuyTiLi();
		Assert.True(autodrome.GetInstance().m_MaxTL_Panel.activeSelf);
		autodrome.GetInstance().m_MaxTL_Panel.SetActive(false);
		account.self.BuyAllTiLi();
		Assert.Equal(13, PayManager.nowPayId);
		Assert.Equal("com.aldenia.PaymentSdkV2.PaymentJoy.doCharge(6)", AndroidJavaClass.Calls.Last());
		Assert.False(autodrome.GetInstance().m_MaxTL_Panel.activeSelf);
		sys.app.m_mass_cut = 0;
		// With m_mass_cut at 0, BuyAllTiLi opens m_MaxTL_Panel instead of asking for payment id
		// 13.
		account.self.BuyAllTiLi();
		Assert.True(autodrome.GetInstance().m_MaxTL_Panel.activeSelf);
	}

	[Fact]
	public void ContinueAndNextGoToTheSelectScreenAndNextOpensTheNextTrack()
	{
		Game.Race(0);
		account.self.continue_game();
		Game.Frames(1);
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(0, sys.app.m_select_map);

		Game.Track(0);
		// next_game is called twice on track 0. The test expects select to load with track 1
		// chosen and opened, and with needGoMap set.
		account.self.next_game();
		account.self.next_game();
		Game.Frames(1);
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(1, sys.app.m_select_map);
		Assert.Equal(1, (int)sys.app.m_autodrome[1]);
		Assert.True(sys.app.needGoMap);

		Game.Track(29);
		// On track 29, next_game leaves the selection at 29.
		account.self.next_game();
		Assert.Equal(29, sys.app.m_select_map);
	}

	[Fact]
	public void TheBackKeyOnTheResultsClosesTheShopElseGoesOnOrBack()
	{
		Game.Race(0);
		Win();
		sys.app.m_mass = 0;
		account.self.restart_game();
		// The first Back only closes the shop and stays on map_1. The second Back goes to select
		// with track 1, the track opened by the win.
		Back();
		Assert.False(account.self.ShopTiLi.activeSelf);
		Assert.Equal("map_1", Application.loadedLevelName);
		Back();
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(1, sys.app.m_select_map);

		Game.Race(2);
		Lose();
		// After a loss, Back goes to select with the same track still chosen.
		Back();
		Assert.Equal("select", Application.loadedLevelName);
		Assert.Equal(2, sys.app.m_select_map);
	}
}
