/*
 * Wraps a Java bridge class for the notice banner, while Login uses a separate Java class with the
 * current Unity activity. Init only loads the bridge class and calls no Java method, so
 * ShowInitBanner and ShowAD return true whenever that load left a non-null class.
 */
using UnityEngine;

public class QQSDKInstance : SDKInstance
{

	public QQSDKInstance():base()
	{

	}

	public override void Init ()
	{
		this.initQQSDK();
	}

	private void initQQSDK()
	{
		Debug.Log("Init QQ SDK Start");
		mJavaClass = new AndroidJavaClass("com.quatanex.agsdk.AGSDKAPI");
		Debug.Log("Init QQ SDK mJavaClass == "+mJavaClass);
	}
	
	public override bool ShowInitBanner(bool show)
	{
		if (mJavaClass!=null)
		{
			if (show)
			{
				mJavaClass.CallStatic("showNotice",2);
			}
			else
			{
                mJavaClass.CallStatic("closeScrollNotice");
			}
			return true;
		}
		return false;
	}
	
	public override bool ShowAD()
	{
		if (mJavaClass!=null)
		{
			return true;
		}
		return false;
	}
	
	public override void OnGamePause ()
	{

	}

	public override void Login()
	{
		AndroidJavaClass cls = new AndroidJavaClass ("com.dorteza.xiongdakuaipao.api.TencentApi");
		Debug.LogError("TencentApi===="+cls);
		// Both using blocks dispose the Unity wrappers after getAward returns; the activity is the
		// only argument getAward receives.
		if(cls!=null){
			using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer")) 
			{		
				using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
				{
					cls.CallStatic("getAward",jo);
				}
			}
		}
	}
	
	

}
