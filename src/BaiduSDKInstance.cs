/*
 * Init loads the Java bridge class and calls its static init without passing an activity; ExitGame
 * hands off to PaymentSDK.self.
 */
using UnityEngine;

public class BaiduSDKInstance : SDKInstance
{

	public BaiduSDKInstance():base()
	{

	}


	public override void Init ()
	{
		
        mJavaClass = new AndroidJavaClass ("com.quatanex.baidusdk.api.BaiDuSDKAPI");
		
        mJavaClass.CallStatic("init");
		
		
	}
	
	public override void ExitGame ()
	{
		PaymentSDK.self.exitGame();
	}
}
