/*
 * Checks how SDKManager chooses an SDK instance and what each instance asks Java to do. Initialize
 * sets the symbol and type on the shared manager, clears the recorded calls and initializes it
 * again. The calls left afterwards therefore come from the chosen instance alone, which both tests
 * check.
 */
using UnityEngine;
using Xunit;

public class SdkTests
{
	static SDKInstance Initialize(string symbol, SDKType type)
	{
		SDKManager manager = SDKManager.Instance;
		manager.scriptDefineSymbol = symbol;
		manager.type = type;
		AndroidJavaClass.Calls.Clear();
		manager.Initialize();
		return manager.sdkInstance;
	}

	[Fact]
	public void InitializePicksTheInstanceBySymbolElseByTypeAndStartsItsSdk()
	{
		Game.ToMenu();
		// Entering the menu leaves the base SDKInstance in place, sharing the Java class held by
		// AldeniaManager.
		Assert.IsType<SDKInstance>(SDKManager.instance.sdkInstance);
		Assert.Same(AldeniaManager.instance.getCls(), SDKManager.instance.sdkInstance.mJavaClass);

		// A known symbol decides the instance whatever the type is. Two different symbols both
		// give QQSDKInstance.
		Assert.IsType<BaiduSDKInstance>(Initialize("Baidu", SDKType.QQ));
		Assert.Equal(new[] { "com.quatanex.baidusdk.api.BaiDuSDKAPI.init()" }, AndroidJavaClass.Calls);
		Assert.IsType<QihooSDKInstance>(Initialize("Qihoo", SDKType.Baidu));
		Assert.Equal(new[] { "com.quatanex.sdk360.api.SDK360API.init(com.unity3d.player.UnityPlayer.currentActivity)" }, AndroidJavaClass.Calls);
		Assert.IsType<WandoujiaSDKInstance>(Initialize("WanDouJia", SDKType.Default));
		Assert.IsType<QQSDKInstance>(Initialize("Tencent", SDKType.Default));
		Assert.IsType<QQSDKInstance>(Initialize("QQ", SDKType.Default));
		// Only the last Initialize's calls are left, so the instance for "QQ" makes no Java call
		// when it starts.
		Assert.Empty(AndroidJavaClass.Calls);
		// An empty or unknown symbol falls back to the type, and Default gives the base
		// SDKInstance.
		Assert.IsType<BaiduSDKInstance>(Initialize("", SDKType.Baidu));
		Assert.IsType<QihooSDKInstance>(Initialize("none", SDKType.Qihoo));
		Assert.IsType<SDKInstance>(Initialize("", SDKType.Default));
	}

	[Fact]
	public void EachInstanceReachesItsSdk()
	{
		Game.ToMenu();
		SDKInstance qihoo = Initialize("Qihoo", SDKType.Default);
		qihoo.Login();
		Assert.Contains("com.quatanex.sdk360.api.SDK360API.Login()", AndroidJavaClass.Calls);

		SDKInstance wdj = Initialize("WanDouJia", SDKType.Default);
		Assert.True(wdj.ShowRank());
		wdj.SubmitScore(250);
		Assert.Equal(new[] { "com.wdj.sdk.API.init(com.unity3d.player.UnityPlayer.currentActivity)", "com.wdj.sdk.API.ShowRank()", "com.wdj.sdk.API.Submit(250)" }, AndroidJavaClass.Calls);

		SDKInstance qq = Initialize("QQ", SDKType.Default);
		Assert.True(qq.ShowInitBanner(true));
		Assert.True(qq.ShowInitBanner(false));
		Assert.True(qq.ShowAD());
		qq.Login();
		Assert.Equal(new[] { "com.quatanex.agsdk.AGSDKAPI.showNotice(2)", "com.quatanex.agsdk.AGSDKAPI.closeScrollNotice()", "com.dorteza.xiongdakuaipao.api.TencentApi.getAward(com.unity3d.player.UnityPlayer.currentActivity)" }, AndroidJavaClass.Calls);

		SDKInstance baidu = Initialize("Baidu", SDKType.Default);
		// ExitGame on this instance sets Engine.quit.
		baidu.ExitGame();
		Assert.True(Engine.quit);

		Engine.quit = false;
		SDKInstance plain = Initialize("", SDKType.Default);
		// The base instance returns false for rank, banner and ad. Its ExitGame makes one exitGame
		// call and then quits.
		Assert.False(plain.ShowRank() || plain.ShowInitBanner(true) || plain.ShowAD());
		plain.ExitGame();
		Assert.Equal(new[] { "com.aldenia.PaymentSdkV2.PaymentJoy.exitGame(com.unity3d.player.UnityPlayer.currentActivity)" }, AndroidJavaClass.Calls);
		Assert.True(Engine.quit);
	}
}
