/*
 * Maps an SDKType to its SDKInstance subclass; any value not listed falls back to a plain
 * SDKInstance.
 */
using UnityEngine;


public class SDKFactory
{

	public SDKInstance CreateSDKInstance(SDKType type)
	{
		switch(type)
		{
		case SDKType.Qihoo:
			return new QihooSDKInstance();
		case SDKType.Baidu:
			return new BaiduSDKInstance();
		case SDKType.WanDouJia:
			return new WandoujiaSDKInstance();
		case SDKType.QQ:
			return new QQSDKInstance();
		default :
			return new SDKInstance();
		}
	}
}
