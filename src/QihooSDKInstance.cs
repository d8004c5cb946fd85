/*
 * Init loads the Java bridge and passes the current Unity activity to its init, but only on
 * Android. Elsewhere mJavaClass stays null because the base Init is not called.
 */
using UnityEngine;

public class QihooSDKInstance : SDKInstance {

	public QihooSDKInstance():base()
	{
	}

	public override void Init ()
	{
		if(Application.platform==RuntimePlatform.Android)
		{
		Debug.Log("Init QihooSDK");
		mJavaClass = new AndroidJavaClass ("com.quatanex.sdk360.api.SDK360API");
		Debug.Log("mJavaClass:"+mJavaClass);
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
		{		
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
				Debug.Log("Init QihooSDK Start");
					mJavaClass.CallStatic("init",jo);
					Debug.Log("Init QihooSDK End");
				}	
		}
		}	
	}
	
	
	public override void Login()
	{
		// This null check is what keeps Login from doing anything on non-Android runs.
		if (mJavaClass!=null)
        mJavaClass.CallStatic("Login");
	}
	
	
}
