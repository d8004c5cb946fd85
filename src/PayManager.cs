/*
 * Grants the in-game reward for a purchase once payment succeeds. Callers store a pending purchase
 * id in nowPayId before starting a payment. PayMsg is reached from JavaInterface.handleResult on
 * result code 1, or directly from PaymentSDK.startPayment in the Windows editor. It branches on
 * that id, changes the shared sys.app state, resets the id to -1, logs through LogSender, then
 * saves and refreshes the vehicle display.
 */
using UnityEngine;

public class PayManager : MonoBehaviour 
{
	public static PayManager self;

    public int curPayId = -1;//当前支付的充值Id,如果不等于-1,则重新记录,如果已经到账，则无需记录，防止给多次也充值到账

	void Awake()
	{
		self = this;
	}

	public void setPayId(int id)
	{
		nowPayId = id;
	}

	/// <summary>
	/// Static shortcut to the instance's curPayId; it needs self to have been set by Awake first.
	/// </summary>
	public static int nowPayId
	{
        get { return self.curPayId; }
        set { self.curPayId = value; }
	}

    public void PayMsg()
    {
        // -1 means nothing is pending, so a repeated success callback after a grant changes
        // nothing.
        if (nowPayId == -1) return;
        if (nowPayId == 0)
        {
            // Gold packs 0 to 2 log charge ids 9, 11 and 12 and add 20000, 100000 and 200000 gold.
            LogSender.self.sendPaymentLog(9, PayReason.Buy, 0, sys.app.m_select_map);
            sys.app.m_gold += 20000;
            nowPayId = -1;
        }
        else if (nowPayId == 1)
        {
            LogSender.self.sendPaymentLog(11, PayReason.Buy, 0, sys.app.m_select_map);
            sys.app.m_gold += 100000;
            nowPayId = -1;
        }
        else if (nowPayId == 2)
        {
            LogSender.self.sendPaymentLog(12, PayReason.Buy, 0, sys.app.m_select_map);
            sys.app.m_gold += 200000;
            nowPayId = -1;
        }
        else if (nowPayId == 3)
        {
            // Grants 50000 and then charges the cost at index 0 of the selected character's price
            // list, so a cost of 30000 leaves a net gain of 20000. The character becomes level 2,
            // and so does its vehicle at index 2 * m_select_dir.
            sys.app.m_gold += 50000;
            sys.app.m_gold -= sys.app.m_t_directer[sys.app.m_select_dir].m_gold[0];
            sys.app.m_dir[sys.app.m_select_dir] = 2;
            sys.app.m_moto_leve[2 * sys.app.m_select_dir] = 2;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(10, PayReason.Buy, 0, sys.app.m_select_map);
            LogSender.self.sendConsumeLog(11, PayReason.Buy, 0, sys.app.m_select_map);
        }
        else if (nowPayId == 4)
        {
            LogSender.self.sendPaymentLog(10, PayReason.Buy, 0, sys.app.m_select_map);
            sys.app.m_gold += 50000;
            nowPayId = -1;
        }
        else if (nowPayId == 5)
        {
            LogSender.self.sendPaymentLog(2, PayReason.Buy, 0, sys.app.m_select_map);
            sys.app.m_dir[sys.app.m_select_dir] = 2;
            sys.app.m_moto_leve[2 * sys.app.m_select_dir] = 2;
            nowPayId = -1;
        }
        else if (nowPayId == 6)
        {
            // This is the only branch that sends no log.
            sys.app.m_moto_leve[sys.app.m_select_moto] = 2;
            nowPayId = -1;
        }
        else if (nowPayId == 7)
        {
            // Sets the character one past its table's m_max_Leve, and the log records that new
            // level.
            sys.app.m_dir[sys.app.m_select_dir] = sys.app.m_t_directer[sys.app.m_select_dir].m_max_Leve + 1;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(3, PayReason.Upgrade_Role, sys.app.m_dir[sys.app.m_select_dir], sys.app.m_select_map);
        }
        else if (nowPayId == 8)
        {
            sys.app.m_moto_leve[sys.app.m_select_moto] = 6;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(4, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
        }
        else if (nowPayId == 9)
        {
            // Unlocks characters 1 and 2 at level 2, along with their vehicles at indexes 2 and 4,
            // following the 2 * character index pairing used in branch 5.
            sys.app.m_dir[1] = 2;
            sys.app.m_moto_leve[2] = 2;
            sys.app.m_dir[2] = 2;
            sys.app.m_moto_leve[4] = 2;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(8, PayReason.Buy, 0, sys.app.m_select_map);
        }
        else if (nowPayId == 10)
        {
            sys.app.m_moto_leve[sys.app.m_select_moto] = 2;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(1, PayReason.Buy, 2, sys.app.m_select_map);
        }
        else if (nowPayId == 11)
        {
            sys.app.m_moto_leve[sys.app.m_select_moto] = 2;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(7, PayReason.Buy, 0, sys.app.m_select_map);
        }
        else if (nowPayId == 12)
        {
            sys.app.m_moto_leve[sys.app.m_select_moto] = 2;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(6, PayReason.Buy, 0, sys.app.m_select_map);
        }
        else if (nowPayId == 13)
        {
            // Fills stamina to 100 and clears m_mass_cut; account.restart_game deducts a map's
            // stamina cost only while m_mass_cut is 1.
            sys.app.m_mass = 100;
            sys.app.m_mass_cut = 0;
            nowPayId = -1;
            LogSender.self.sendPaymentLog(5, PayReason.Buy, 0, sys.app.m_select_map);
        }
		else if (nowPayId == 14)
		{
			// Matches account.BuyTiLi's gold path after a 50000 gold grant: 1000 gold is spent and
			// stamina rises by 30 up to 100, so 85 becomes 100.
			sys.app.m_gold += 50000;
			sys.app.m_gold -= 1000;
			sys.app.m_mass = System.Math.Min(sys.app.m_mass + 30, 100);
			nowPayId = -1;
            LogSender.self.sendConsumeLog(1, PayReason.Buy, 0, sys.app.m_select_map);
            LogSender.self.sendPaymentLog(10, PayReason.Buy, 0, sys.app.m_select_map);
		}
		else if (nowPayId == 15)
		{
			sys.app.m_gold += 50000;
			// The price is read at the current level before the increment, and the consume log
			// gets the new level; level 2 pays m_gold[2] and logs 3.
			sys.app.m_gold -= sys.app.m_t_directer[sys.app.m_select_dir].m_gold[sys.app.m_dir[sys.app.m_select_dir]];
			sys.app.m_dir[sys.app.m_select_dir] ++;
			nowPayId = -1;
            LogSender.self.sendPaymentLog(10, PayReason.Buy, 0, sys.app.m_select_map);
            // The consume item id depends on the selected character; indexes other than 0 to 2
            // send no consume log.
            if (sys.app.m_select_dir == 0)
            {
                LogSender.self.sendConsumeLog(8, PayReason.Upgrade_Role,  sys.app.m_dir[sys.app.m_select_dir], sys.app.m_select_map);
            }
            else if (sys.app.m_select_dir == 1)
            {
                LogSender.self.sendConsumeLog(9, PayReason.Upgrade_Role, sys.app.m_dir[sys.app.m_select_dir], sys.app.m_select_map);
            }
            else if (sys.app.m_select_dir == 2)
            {
                LogSender.self.sendConsumeLog(10, PayReason.Upgrade_Role, sys.app.m_dir[sys.app.m_select_dir], sys.app.m_select_map);
            }

		}
		else if (nowPayId == 16)
		{
			sys.app.m_gold += 50000;
			// Same pattern as branch 15, applied to the selected vehicle.
			sys.app.m_gold -= sys.app.m_t_moto[sys.app.m_select_moto].m_gold[sys.app.m_moto_leve[sys.app.m_select_moto]];
			sys.app.m_moto_leve[sys.app.m_select_moto] ++;
			nowPayId = -1;
            LogSender.self.sendPaymentLog(10, PayReason.Buy, 0, sys.app.m_select_map);
            // Vehicle indexes 0 to 5 map to consume item ids 4, 5, 2, 3, 6 and 7; any other index
            // sends none.
            if (sys.app.m_select_moto == 0)
            {
                LogSender.self.sendConsumeLog(4, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
            else if (sys.app.m_select_moto == 1)
            {
                LogSender.self.sendConsumeLog(5, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
            else if (sys.app.m_select_moto == 2)
            {
                LogSender.self.sendConsumeLog(2, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
            else if (sys.app.m_select_moto == 3)
            {
                LogSender.self.sendConsumeLog(3, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
            else if (sys.app.m_select_moto == 4)
            {
                LogSender.self.sendConsumeLog(6, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
            else if (sys.app.m_select_moto == 5)
            {
                LogSender.self.sendConsumeLog(7, PayReason.Upgrade_Weapon, sys.app.m_moto_leve[sys.app.m_select_moto], sys.app.m_select_map);
            }
		}
        // Reached for every id except -1, including ids with no branch, which are saved but stay
        // pending.
        sys.app.save();
        // When a GameObject named player0 exists, the vehicle display refresh is skipped.
        if (GameObject.Find("player0"))
            return;
        moto_show.self.FristUpdateDate();
    }
}
