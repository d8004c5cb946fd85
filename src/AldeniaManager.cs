/*
 * Bridges the game to a Java SDK class on Android through one AndroidJavaClass handle.
 * PaymentSDK.initPaymentSDK calls Initialize, which creates the handle, starts the SDK with the
 * current activity and appId, then initializes SDKManager and LogSender; LogSender copies the
 * handle through getCls. Off Android the handle stays null, so the query methods return fixed
 * fallbacks. The channel ID is fetched once and cached in a field shared by the channel checks.
 */
using UnityEngine;

[RequireComponent(typeof(LogSender))]
public class AldeniaManager : MonoBehaviour
{
    public static AldeniaManager instance;
    private AndroidJavaClass mJavaClass;
    public int appId = 229;
    private string uid;
    private string channelId = string.Empty;
    public LogSender logSender;

    void Awake()
    {
        // Survives scene loads; the static instance points to whichever copy woke most recently.
        DontDestroyOnLoad(gameObject);
        instance = this;
        logSender = GetComponent<LogSender>();
    }

    public AndroidJavaClass getCls()
    {
        return mJavaClass;
    }

    public bool IsHaveInternet
    {
        // Delegates to PaymentSDK, so PaymentSDK.self must be set before this is read.
        get { return PaymentSDK.self.isHaveInternet; }
    }

    public void showKefu()
    {
        if (null != mJavaClass)
            mJavaClass.CallStatic("showKefu");
    }

    public void Initialize()
    {
        Debug.Log("Aldeniamanager Initialize");
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.aldenia.gamecenter.sdk.offline.api.SdkAPI");
            Debug.Log("mJavaClass:" + mJavaClass);
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject m_CurActivity = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    Debug.Log("initAPIT start--V2");
                    mJavaClass.CallStatic("initAPIT", m_CurActivity, appId, string.Empty);
                    Debug.Log("InitSDK Successed-V2");
                }
            }
            // These run after the handle is created because LogSender.Initialize reads it through
            // getCls; with the order swapped, LogSender would keep a null handle.
            SDKManager.Instance.Initialize();
            logSender.Initialize();
        }
    }

    public string GetUserId()
    {
        if (null != mJavaClass)
        {
            uid = mJavaClass.CallStatic<string>("getUid");
            return "玩家ID：" + uid;
        }

        return "玩家ID：******";
    }

    public bool isCMMM()
    {
        string channelid = getChannelID();
        return channelid == "0001582";
    }

    public bool isCU()
    {
        string channelid = getChannelID();
        return channelid == "2000000";
    }

    public bool isCX()
    {
        string channelid = getChannelID();
        return channelid == "3000000" || channelid == "0002160";
    }

    public bool isCM()
    {
        string channelid = getChannelID();
        return channelid == "1000000";
    }

    public string getChannelID()
    {
        // A null or empty cache triggers a fetch, so an empty reply is requested again on every
        // call.
        if (string.IsNullOrEmpty(channelId) && null != mJavaClass)
        {
            channelId = mJavaClass.CallStatic<string>("getChannelId");
        }
        return channelId;
    }


}
