/*
 * Wraps a Java ranking and score API that is set up lazily: the first ShowRank or SubmitScore runs
 * initSDK. Init is not overridden, so SDKManager's call runs the base Init, and initSDK later
 * replaces that class. On non-Android platforms initSDK sets mJavaClass to null and both methods
 * skip the Java call.
 */
using UnityEngine;

public class WandoujiaSDKInstance : SDKInstance
{

    bool isInit;

    public WandoujiaSDKInstance()
        : base()
    {
    }

    public void initSDK()
    {
        // Set before the platform check, so initSDK runs at most once even when it loads nothing.
        isInit = true;
        mJavaClass = null;
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.wdj.sdk.API");
            Debug.Log("mJavaClass:" + mJavaClass);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("init", jo);
                }
            }
        }
    }

    public override bool ShowRank(string defaultPanelName = "")
    {
        if (!isInit)
        {
            initSDK();
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            Debug.Log("ShowRankBySDK.");
            mJavaClass.CallStatic("ShowRank");
            return true;
        }
        return false;
    }

    public override void SubmitScore(int score)
    {
        if (!isInit)
        {
            initSDK();
        }
        if (Application.platform == RuntimePlatform.Android)
        {
            // The score crosses to Java as a float, for example 120 becomes 120f.
            mJavaClass.CallStatic("Submit", score * 1f);
        }
    }
}
