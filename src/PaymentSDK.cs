/*
 * Wraps a second Java SDK class used for charging and device queries. Awake stores the singleton
 * and runs initPaymentSDK. On Android that creates the handle and passes it the current activity;
 * on every platform it then starts AldeniaManager. Most calls reach Java through the shared
 * mJavaClass handle, though several methods recreate it themselves. Editor and non-Android runs
 * get fixed fallbacks.
 */
using UnityEngine;

public class PaymentSDK : MonoBehaviour
{
    private AndroidJavaClass mJavaClass;
    public static PaymentSDK self;
    public bool isCM = false;
    public bool _isHaveInternet = false;
	public bool isFreeVersion = false;
	/// <summary>
	/// Default kept until getLimitPrice or getFreeVersion overwrite it.
	/// </summary>
	public int limitPrice = 30;
    void Awake()
    {
        self = this;
        initPaymentSDK();
    }

    void Start()
    {
    }

    public void getLimitPrice(){
		using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
		{
			using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				string price = mJavaClass.CallStatic<string>("getprice");
				// A free version forces 0, so getFreeVersion wins whether it is called before or
				// after this.
				limitPrice = int.Parse(price);
				if(isFreeVersion){
					limitPrice = 0;
				}
			}
		}
	}
	
	public void getFreeVersion(){
		limitPrice = 0;
		isFreeVersion = true;
	}
	
	public int isLimit
	{
		get{
			// Stored in PlayerPrefs under isLimit, so it survives restarts; reads 0 when never
			// set.
			return PlayerPrefs.GetInt("isLimit",0);
		}
		set{
			PlayerPrefs.SetInt("isLimit",value);
		}
	}

    public void initPaymentSDK()
    {
    	DontDestroyOnLoad(gameObject);
        if (Application.platform == RuntimePlatform.Android)
        {
            mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("onCreate", jo);
                }
            }
        }
		Debug.LogError("Pay cls == "+mJavaClass);
        // Requires AldeniaManager's Awake to have run already, since instance is read here.
        AldeniaManager.instance.Initialize();
    }

    public void getIsCMUser()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // Queried only on Android; elsewhere isCM keeps its current value.
            isCM = mJavaClass.CallStatic<bool>("isCMuser");
        }
    }

    public bool isHaveInternet
    {
        get
        {
            // The editor always reports a connection. Other platforms without a handle report
            // none, and otherwise the Java side is asked, given the current activity.
            if (Application.platform == RuntimePlatform.WindowsEditor)
            {
                return true;
            }
            if (null == mJavaClass)
                return false;
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    return mJavaClass.CallStatic<bool>("IsHaveInternet", jo);
                }
            }
        }
    }

    public void onPause()
    {
    	// Builds a fresh handle rather than relying on the one from initPaymentSDK.
    	mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("pause", jo);
            }
        }
    }

    public void startPayment(int _chargeIndex)
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the reward comes later, when JavaInterface.handleResult receives 1. In
            // the Windows editor PayMsg runs at once, and on other platforms nothing happens.
            mJavaClass.CallStatic("doCharge", _chargeIndex);
        }else if(Application.platform == RuntimePlatform.WindowsEditor)
        {
            PayManager.self.PayMsg();
        }
    }

    public void exitGame()
    {
        Debug.LogWarning("AD exitGame");
        mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
        using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
        {
            using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                mJavaClass.CallStatic("exitGame", jo);
            }
        }
    }

    public bool haveMoreGame()
    {
        // Any exception from the Java call yields false, as does a missing handle.
        try
        {
            if (null == mJavaClass)
                return false;
            return mJavaClass.CallStatic<bool>("haveMoreGame");
        }
        catch (System.Exception)
        {
            return false;
        }
    }

    public void startMoreGame()
    {
        try
        {
            mJavaClass = new AndroidJavaClass("com.aldenia.PaymentSdkV2.PaymentJoy");
            using (AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            {
                using (AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity"))
                {
                    mJavaClass.CallStatic("startMoreGame", jo);
                }
            }
        }
        catch (System.Exception)
        {

        }
    }

    public bool isMusic()
    {
        // Without a handle, music counts as on.
        if(null==mJavaClass)
            return true;
        return mJavaClass.CallStatic<bool>("isMusicon");
    }

    public string getAbout()
    {
        // Off Android placeholder text is returned; on Android without a handle, an empty string
        // is returned.
        if (Application.platform == RuntimePlatform.Android)
        {
            if (null == mJavaClass)
                return string.Empty;
            return mJavaClass.CallStatic<string>("getaboutstr");
        }
        else
            return "这里是关于信息文本";
    }

    public string getHelp()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            if (null == mJavaClass)
                return string.Empty;
            return mJavaClass.CallStatic<string>("gethelpstr");
        }
        else
            return "这里是帮助信息文本";

    }
}
