/// <summary>
/// Channel SDKs; Default has no instance of its own and gets the base SDKInstance.
/// </summary>
public enum SDKType
{
	Default,
	Qihoo,
	Baidu,
	WanDouJia,
	QQ
}
