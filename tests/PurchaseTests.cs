/*
 * Covers the in-race gold item shop and the paid purchases. PayManager.setPayId picks a product
 * and JavaInterface.handleResult reports the SDK outcome. The tests check the goods granted, the
 * reset of PayManager.nowPayId to -1, and the exact log calls recorded in AndroidJavaClass.Calls,
 * then that nothing is sent without network.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class PurchaseTests
{
	[Fact]
	public void TheItemShopSellsForGoldAtThePriceAndClosesEitherWay()
	{
		autodrome race = Game.Race(0);
		Game.Go();
		item_shop shop = GameObject.Find("UI Root").transform.FindChild("item_shop").GetComponent<item_shop>();
		string[] buys = { "gold_buy_bomb", "gold_buy_missile", "gold_buy_upspeed" };
		GameObject[] labels = { race.m_bomb, race.m_missile, race.m_upspeed };
		for (int i = 0; i < 3; i++)
		{
			shop.gameObject.SetActive(true);
			sys.app.m_gold = shop.m_item_game;
			shop.gameObject.SendMessage(buys[i]);
			Assert.Equal(0, sys.app.m_gold);
			Assert.False(shop.gameObject.activeSelf);
			Assert.Equal("1", labels[i].transform.FindChild("Label").GetComponent<UILabel>().text);
		}
		Assert.Equal(new[] { 1, 1, 1 }, new[] { sys.app.m_item_0, sys.app.m_item_1, sys.app.m_item_2 });

		shop.gameObject.SetActive(true);
		// With one gold short, the buy must leave gold and m_item_1 unchanged, yet the shop still
		// closes.
		sys.app.m_gold = shop.m_item_game - 1;
		shop.gameObject.SendMessage("gold_buy_missile");
		Assert.Equal(shop.m_item_game - 1, sys.app.m_gold);
		Assert.Equal(1, sys.app.m_item_1);
		Assert.False(shop.gameObject.activeSelf);
	}

	static string Log()
	{
		string call = AndroidJavaClass.Calls.Last();
		Assert.StartsWith("com.aldenia.gamecenter.sdk.offline.api.SdkAPI.addRechargeLogT(", call);
		return call;
	}

	/// <summary>
	/// Selects purchase id and reports "1", then runs check. It then requires nowPayId back at -1
	/// and the calls made since, in order, to be exactly logs, each wrapped as
	/// addRechargeLogT(json,). Passing no logs means no call at all.
	/// </summary>
	static void Pay(int id, Action check, params string[] logs)
	{
		int calls = AndroidJavaClass.Calls.Count;
		PayManager.self.setPayId(id);
		JavaInterface.self.handleResult("1");
		check();
		Assert.Equal(-1, PayManager.nowPayId);
		Assert.Equal(logs.Select(l => "com.aldenia.gamecenter.sdk.offline.api.SdkAPI.addRechargeLogT(" + l + ",)"), AndroidJavaClass.Calls.Skip(calls));
	}

	[Fact]
	public void EachConfirmedPurchaseGivesItsGoodsOnceAndRefreshesTheSelectScreen()
	{
		string dir = Game.ToMenu();
		Application.LoadLevel("select");
		Game.Frames(2);
		moto_show show = Game.Find<moto_show>("moto_show");
		main_game g = sys.app;

		PayManager.self.setPayId(0);
		PaymentSDK.self.startPayment(1);
		Assert.Equal("com.aldenia.PaymentSdkV2.PaymentJoy.doCharge(1)", AndroidJavaClass.Calls.Last());
		// A result of "0" grants nothing and leaves nowPayId at 0.
		JavaInterface.self.handleResult("0");
		Assert.Equal(1000, g.m_gold);
		Assert.Equal(0, PayManager.nowPayId);
		Pay(0, () => Assert.Equal(21000, g.m_gold), "{\"logid\":3,\"chargeId\":9,\"money\":5,\"HeroID\":\"0_0_0\"}");
		Assert.Equal("21000", show.m_gold_label.text);
		// A second "1", after nowPayId went back to -1, grants nothing more.
		JavaInterface.self.handleResult("1");
		Assert.Equal(21000, g.m_gold);

		Pay(1, () => Assert.Equal(121000, g.m_gold), "{\"logid\":3,\"chargeId\":11,\"money\":18,\"HeroID\":\"0_0_0\"}");
		Pay(2, () => Assert.Equal(321000, g.m_gold), "{\"logid\":3,\"chargeId\":12,\"money\":30,\"HeroID\":\"0_0_0\"}");
		Pay(4, () => Assert.Equal(371000, g.m_gold), "{\"logid\":3,\"chargeId\":10,\"money\":10,\"HeroID\":\"0_0_0\"}");
		g.m_select_dir = 1;
		// Id 3 takes gold from 371000 to 421000, less the price m_t_directer[1].m_gold[0]. It
		// raises m_dir[1] and m_moto_leve[2] to 2 and logs the recharge, then an itemId 11 entry.
		Pay(3, () => { Assert.Equal(421000 - g.m_t_directer[1].m_gold[0], g.m_gold); Assert.Equal(2, g.m_dir[1]); Assert.Equal(2, g.m_moto_leve[2]); },
			"{\"logid\":3,\"chargeId\":10,\"money\":10,\"HeroID\":\"0_0_0\"}", "{\"logid\":2,\"itemId\":11,\"HeroID\":\"0_0_0\"}");
		g.m_select_dir = 2;
		Pay(5, () => { Assert.Equal(2, g.m_dir[2]); Assert.Equal(2, g.m_moto_leve[4]); }, "{\"logid\":3,\"chargeId\":2,\"money\":12,\"HeroID\":\"0_0_0\"}");
		g.m_dir[1] = g.m_dir[2] = g.m_moto_leve[2] = g.m_moto_leve[4] = 0;
		Pay(9, () => Assert.Equal(new[] { 2, 2, 2, 2 }, new[] { g.m_dir[1], g.m_dir[2], g.m_moto_leve[2], g.m_moto_leve[4] }), "{\"logid\":3,\"chargeId\":8,\"money\":20,\"HeroID\":\"0_0_0\"}");
		g.m_select_moto = 1;
		Pay(6, () => Assert.Equal(2, g.m_moto_leve[1]));
		Pay(8, () => Assert.Equal(6, g.m_moto_leve[1]), "{\"logid\":3,\"chargeId\":4,\"money\":12,\"HeroID\":\"2_6_0\"}");
		g.m_select_dir = 0;
		Pay(7, () => Assert.Equal(7, g.m_dir[0]), "{\"logid\":3,\"chargeId\":3,\"money\":10,\"HeroID\":\"1_7_0\"}");
		int[] charges = { 1, 7, 6 };
		for (int i = 0; i < 3; i++)
		{
			g.m_select_moto = 3 + i;
			// Ids 10 to 12 raise bikes 3, 4 and 5 to level 2. For example, i = 0 expects chargeId
			// 1, money 8 and HeroID "0_2_0", while the other two expect "0_0_0".
			Pay(10 + i, () => Assert.Equal(2, g.m_moto_leve[g.m_select_moto]),
				"{\"logid\":3,\"chargeId\":" + charges[i] + ",\"money\":" + new[] { 8, 8, 6 }[i] + ",\"HeroID\":\"0_" + (i == 0 ? 2 : 0) + "_0\"}");
		}
		g.m_mass = 40;
		Pay(13, () => { Assert.Equal(100, g.m_mass); Assert.Equal(0, g.m_mass_cut); }, "{\"logid\":3,\"chargeId\":5,\"money\":6,\"HeroID\":\"0_0_0\"}");
		int gold = g.m_gold;
		g.m_mass = 50;
		// From an m_mass of 50, id 14 adds 49000 gold and brings m_mass to 80, with the itemId 1
		// entry logged before the recharge.
		Pay(14, () => { Assert.Equal(gold + 49000, g.m_gold); Assert.Equal(80, g.m_mass); },
			"{\"logid\":2,\"itemId\":1,\"HeroID\":\"0_0_0\"}", "{\"logid\":3,\"chargeId\":10,\"money\":10,\"HeroID\":\"0_0_0\"}");
		g.m_dir[0] = 2;
		gold = g.m_gold;
		// With m_dir[0] at 2, the price taken is m_gold[2], the entry indexed by the current
		// level, and m_dir[0] becomes 3.
		Pay(15, () => { Assert.Equal(gold + 50000 - g.m_t_directer[0].m_gold[2], g.m_gold); Assert.Equal(3, g.m_dir[0]); },
			"{\"logid\":3,\"chargeId\":10,\"money\":10,\"HeroID\":\"0_0_0\"}", "{\"logid\":2,\"itemId\":8,\"HeroID\":\"1_3_0\"}");
		g.m_select_moto = 4;
		gold = g.m_gold;
		Pay(16, () => { Assert.Equal(gold + 50000 - g.m_t_moto[4].m_gold[2], g.m_gold); Assert.Equal(3, g.m_moto_leve[4]); },
			"{\"logid\":3,\"chargeId\":10,\"money\":10,\"HeroID\":\"0_0_0\"}", "{\"logid\":2,\"itemId\":6,\"HeroID\":\"2_3_0\"}");
		Assert.Equal(g.m_gold.ToString(), show.m_gold_label.text);
		Assert.Equal("3", show.m_moto_leve_label.text);

		gold = g.m_gold;
		// A reboot on the same folder keeps the gold and bike 4's level, so the purchases were
		// saved.
		Game.ToMenu(dir);
		Assert.Equal(gold, sys.app.m_gold);
		Assert.Equal(3, sys.app.m_moto_leve[4]);
	}

	[Fact]
	public void PaymentLogsTellAnUnknownChargeAndNothingIsSentWithoutNetwork()
	{
		Game.ToMenu();
		LogSender.self.sendPaymentLog(13, PayReason.Upgrade_Weapon, 4, 7);
		// An unknown charge id, 13, logs money -1, and Upgrade_Weapon with 4 and 7 comes out as
		// HeroID "2_4_7".
		Assert.EndsWith("({\"logid\":3,\"chargeId\":13,\"money\":-1,\"HeroID\":\"2_4_7\"},)", Log());

		// Without network, none of the three log sends may add a call.
		AndroidJavaClass.Answers["com.aldenia.PaymentSdkV2.PaymentJoy.IsHaveInternet"] = false;
		int calls = AndroidJavaClass.Calls.Count;
		LogSender.self.sendPaymentLog(1, PayReason.Buy, 0, 0);
		LogSender.self.sendConsumeLog(1, PayReason.Buy, 0, 0);
		LogSender.self.sendPlayLog(true, 0, 0, 2, 0, 2, 0, 0, 0, 500, 50);
		Assert.Equal(calls, AndroidJavaClass.Calls.Count);
	}
}
