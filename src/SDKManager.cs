/*
 * A MonoBehaviour that survives scene loads and holds the active SDKInstance. Initialize picks the
 * subclass from scriptDefineSymbol, uses the type field only when the symbol matches no case, and
 * then calls Init on the result.
 */
using UnityEngine;

/// <summary>
/// SDK管理器   单例  用于生成SDK唯一实例
/// </summary>
public class SDKManager : MonoBehaviour
{
	public static SDKManager instance;
	public SDKInstance sdkInstance;
	public SDKType type;

	public string scriptDefineSymbol;

	public static SDKManager Instance
	{
		get
		{

			// Used before Awake has run, this looks up a scene object named SDKManager; if Find
			// returns null, GetComponent throws.
			if (instance==null)
			{
				instance=GameObject.Find("SDKManager").GetComponent<SDKManager>();

			}
	
			return instance;
		}
	}
	void Awake()
	{
        UnityEngine.Debug.LogError ("SDKManager---Awake1");
		instance=this;
		

		// Keeps the manager and its sdkInstance alive across scene loads.
		DontDestroyOnLoad(gameObject);

        UnityEngine.Debug.LogError ("SDKManager---Awake2");
	}

	//SDK初始化
	public void Initialize()
	{
		UnityEngine.Debug.Log("AldeniaManager Initialize55555");
		SDKFactory sdk=new SDKFactory();
       UnityEngine.Debug.LogError ("scriptDefineSymbol==="+scriptDefineSymbol);
		switch(scriptDefineSymbol)
		{
		case "Baidu":
			sdkInstance=sdk.CreateSDKInstance(SDKType.Baidu);
			break;
        case "WanDouJia":
            sdkInstance=sdk.CreateSDKInstance(SDKType.WanDouJia);
            break;
		case "Qihoo":
			sdkInstance=sdk.CreateSDKInstance(SDKType.Qihoo);
			break;
		// Tencent and QQ both map to the QQ wrapper.
		case "Tencent":
			sdkInstance=sdk.CreateSDKInstance(SDKType.QQ);
			break;
		case "QQ":
			sdkInstance=sdk.CreateSDKInstance(SDKType.QQ);
			break;
		default :
			sdkInstance=sdk.CreateSDKInstance(type);
			break;
		}
		sdkInstance.Init();
	}
}
