using System;
using UnityEngine;
using LitJson;

public class LogSender : MonoBehaviour
{
    private AndroidJavaClass mJavaClass;
    public static LogSender self;
    int[] moneys = new int[] {8, 12, 10, 12, 6, 6, 8, 20, 5,10,18,30};

    void Awake()
    {
        self = this;
    }

    public void Initialize()
    {
        mJavaClass = AldeniaManager.instance.getCls();
    }
	/// <summary>
	/// Sends the play log.
	/// </summary>
	/// <param name='isSuccess'>
	/// 是否赢
	/// </param>
	/// <param name='level'>
	/// 进入游戏的场景
	/// </param>
	/// <param name='roleId'>
	/// Role identifier.
	/// </param>
	/// <param name='rolelevel'>
	/// 角色等级
	/// </param>
	/// <param name='carId'>
	/// Car identifier.
	/// </param>
	/// <param name='carlevel'>
	/// 车子等级
	/// </param>
	/// <param name='props_dd'>
	/// 游戏中使用道具1使用数量
	/// </param>
	/// <param name='props_dl'>
	/// 游戏中使用道具2使用数量
	/// </param>
	/// <param name='props_js'>
	/// 游戏中使用道具3使用数量
	/// </param>
	/// <param name='coin_jl'>
	/// 获得银币
	/// </param>
	/// <param name='coin_hd'>
	/// 额外奖励银币
	/// </param>
    public void sendPlayLog(bool isSuccess, int level, int roleId, int rolelevel, int carId, int carlevel, int props_dd, int props_dl, int props_js, int coin_jl, int coin_hd)
    {
        if (!IsHaveInternet)
            return;
        JsonData data = new JsonData();
        data["logid"] = 1;
        data["result"] = isSuccess ? 1 : 0;
        data["deadRoadName"] = level;
        data["HeroID"] = roleId + "_" + rolelevel + "_" + carId + "_" + carlevel;
        data["itemCosts"] = props_dd + "_" + props_dl + "_" + props_js;
        data["coin"] = coin_jl + "_" + coin_hd;
		data["revieveCount"] = -1;
        data["score"] = 0;
        data["distance"] = 0;
        data["device"] = SystemInfo.deviceModel.ToString();
        string json = JsonMapper.ToJson(data);
        Debug.Log("sendPlayLog:" + json);
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("addRechargeLogT", json,string.Empty);
        }
    }
	/// <summary>
	/// Sends the consume log.
	/// </summary>
	/// <param name='itemId'>
	/// 支出的道具id
	/// </param>
	/// <param name='reason'>
	/// 支出原因，购买 or 升级 
	/// </param>
	/// <param name='goodsLevel'>
	/// 支出物品等级
	/// </param>
	/// <param name='curGameLevel'>
	/// 当前所在关卡
	/// </param>
    public void sendConsumeLog(int itemId,PayReason reason,int goodsLevel,int curGameLevel)
    {
        if (!IsHaveInternet)
            return;
        JsonData data = new JsonData();
        data["logid"] = 2;

        data["itemId"] = itemId;
		data["HeroID"] =  (int)reason + "_" + goodsLevel + "_" + curGameLevel;
        string json = JsonMapper.ToJson(data);
        Debug.Log("sendConsumeLog:" + json);
        if (null != mJavaClass)
        {
            mJavaClass.CallStatic("addRechargeLogT", json, string.Empty);
        }
    }

	/// <summary>
	/// Sends the payment log.支付成功后调用
	/// </summary>
	/// <param name='chargeId'>
	/// 对应计费点Id
	/// </param>
	/// <param name='reason'>
	/// 购买原因
	/// </param>
	/// <param name='goodsLevel'>
	/// 购买的物品等级，无等级的传0
	/// </param>
	/// <param name='curGameLevel'>
	/// 玩家当前所在剧情
	/// </param>
    public void sendPaymentLog(int chargeId, PayReason reason,int goodsLevel,int curGameLevel)
    {
        if (!IsHaveInternet)
            return;
        try
        {
            JsonData data = new JsonData();
            data["logid"] = 3;
            data["chargeId"] = chargeId;
            try
            {
                data["money"] = moneys[chargeId-1];
            }
            catch(Exception e)
            {
                data["money"] = -1;
                Debug.Log("sendPaymentLog Exception ===="+e.Message);
            }
            data["HeroID"] = (int)reason + "_" + goodsLevel + "_" + curGameLevel;
            string json = JsonMapper.ToJson(data);
            Debug.Log("sendPaymentLog:" + json);
            if (null != mJavaClass)
            {
                mJavaClass.CallStatic("addRechargeLogT", json, string.Empty);
            }
        }catch(Exception e)
        {
            Debug.Log("sendPaymentLog Exception ===="+e.Message);
        }
    }

    private bool IsHaveInternet
    {
        get { return AldeniaManager.instance.IsHaveInternet; }
    }
}
