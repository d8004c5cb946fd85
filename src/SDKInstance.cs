/*
 * Base SDK wrapper whose virtual hooks mostly do nothing or return false, so callers can call any
 * feature and use the bool results to learn whether a subclass handled it. Subclasses keep their
 * Java bridge in mJavaClass.
 */
using UnityEngine;


/// <summary>
/// SDK实例.
/// </summary>
public class SDKInstance
{

	protected AndroidJavaClass _mJavaClass;

	public SDKInstance()
	{}

	public virtual void Init()
	{
		// The default class comes from AldeniaManager; subclasses override this Init.
		_mJavaClass = AldeniaManager.instance.getCls();
	}
	
	/// <summary>
	/// Public accessor over _mJavaClass; it stays null until some Init or subclass method assigns
	/// it.
	/// </summary>
	public AndroidJavaClass mJavaClass
	{
		get {return this._mJavaClass;}
		set {this._mJavaClass = value;}
	}
	
	public virtual void pay(int cash, int number, string props,int source=1)
	{

	}
	
	public virtual void buy(string name,int number,string coinType,int coin)
	{

	}

	public virtual void Login()
	{
	}

	public virtual bool ShowRank(string defaultPanelName="RankUI") 
	{
		return false;
	}
	
	public virtual  void SubmitScore(int score)
	{
	}
	
	public virtual void ExitGame()
	{
		PaymentSDK.self.exitGame();
	}
	
	public virtual bool ShowInitBanner(bool show)
	{
		return false;
	}
	
	public virtual bool ShowAD()
	{
		return false;

	}
	
	public virtual void OnGamePause()
	{}
}
