// Stand-in for Unity's bridge to the Android SDKs (AndroidJavaClass, AndroidJavaObject). The
// payment, game-center and channel SDKs behind it are billing, analytics and sign-in services, so
// this is a plain stand-in: a void call is recorded as "class.method(args)" in Calls and logged;
// a call with a result answers from Answers (keyed "class.method"), else default(T). Billing
// answers unpaid: doCharge is only recorded and nothing is ever confirmed.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal readonly string m_name;

		internal AndroidJavaObject(string name)
		{
			m_name = name;
		}

		public void Dispose()
		{
		}

		public override string ToString()
		{
			return m_name;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public static readonly List<string> Calls = new List<string>();
		public static readonly Dictionary<string, object> Answers = new Dictionary<string, object>();

		public AndroidJavaClass(string className) : base(className)
		{
		}

		internal static void Reset()
		{
			Calls.Clear();
			Answers.Clear();
			Answers["com.aldenia.PaymentSdkV2.PaymentJoy.isMusicon"] = true;
			Answers["com.aldenia.PaymentSdkV2.PaymentJoy.IsHaveInternet"] = true;
			Answers["com.aldenia.PaymentSdkV2.PaymentJoy.haveMoreGame"] = false;
			Answers["com.aldenia.PaymentSdkV2.PaymentJoy.isCMuser"] = false;
			Answers["com.aldenia.gamecenter.sdk.offline.api.SdkAPI.getChannelId"] = "";
		}

		public void CallStatic(string methodName, params object[] args)
		{
			string call = m_name + "." + methodName + "(" + string.Join(",", args) + ")";
			Calls.Add(call);
			Debug.Log("SDK stand-in: " + call);
			if (methodName == "exitGame")
				Application.Quit();
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			object answer;
			return Answers.TryGetValue(m_name + "." + methodName, out answer) ? (T)answer : default(T);
		}

		public T GetStatic<T>(string fieldName)
		{
			return (T)(object)new AndroidJavaObject(m_name + "." + fieldName);
		}
	}
}
