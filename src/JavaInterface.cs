/*
 * Receives payment results as strings and passes the parsed code to subscribers; a code of 1 makes
 * PayManager grant the pending purchase.
 */
using UnityEngine;

public delegate void OnPayHandleResult(int resultCode, int id, int goldCount);

public class JavaInterface : MonoBehaviour
{
	public static JavaInterface self;

	void Awake()
	{
		self= this;
		DontDestroyOnLoad(gameObject);
	}

	public event OnPayHandleResult onPayResultHandle;
	//支付状态回调
	public void handleResult(string result)
	{
		int resultCode = -1;
		// TryParse writes 0 on failure, so a non-numeric result reaches subscribers as 0, not -1.
		int.TryParse (result, out resultCode);
		Debug.Log ("handleResult|||||||||||||||| : " + result+"__"+resultCode);
		if(null != onPayResultHandle){
			onPayResultHandle(resultCode,-1,-1);
		}
		if(resultCode == 1){
			PayManager.self.PayMsg();
		}
	}
}
