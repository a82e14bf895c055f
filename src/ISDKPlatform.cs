/*
 * Base SDK platform whose virtual methods are no-op defaults: not logged in, empty IDs, the normal
 * login type, the ND account type and the Dummy platform type. Subclasses override only what their
 * store supports, and GamePlatform calls them through this type.
 */
using UnityEngine;
using System;

[Serializable()]
public class ISDKPlatform  {

	/// <summary>
	/// The constructor sets this to true, so a platform counts as initialized until
	/// SetInitSDK(false) is called.
	/// </summary>
	protected bool isInitSDK_ ;

	public ISDKPlatform()
	{
		isInitSDK_ = true;
	}
	
	
	public virtual bool Init(){ return true; }
	public virtual void SetInitSDK(bool val)
	{
		isInitSDK_ = val;
	}
	public virtual bool IsInitSDK()
	{
		return this.isInitSDK_;
	}
	public virtual void Login(){}
	public virtual void DebugMode(){}
	public virtual void Pause(){
	
	}
	
	public virtual void UniPay(string cooOrderSerial,string productId,string productName,double productPrice,double productOriginalPrice,int productCount,string payDescription){}
	public virtual void Pay(string order, string itemId){}
	public virtual void PayConfirm(string itemId,double price){}
	public virtual void Logout(){}
	public virtual void Quit(){}
	
	public virtual void SwitchAccount(){}
	public virtual bool IsLogined(){return false;}
	
	public virtual void EnterPlatform(){}
	public virtual void EnterAppBBS(){}
	public virtual void UserFeedBack(){}
	public virtual void CheckUpdate(int nFlag){}
	
	public virtual string GetPlayerID(){return string.Empty;}
	public virtual string GetUserName(){return string.Empty;}
	
	public virtual int GetLoginType(){return LoginType.normal;}
	public virtual int GetAccountType(){return AccountType.ND;}
	/// <summary>
	/// Here val true keeps the screen awake with NeverSleep, and false returns sleep to the system
	/// setting.
	/// </summary>
	public virtual void EnableLockScreen(bool val)
	{
		if(val)
		{
			Screen.sleepTimeout = SleepTimeout.NeverSleep;
		}
		else 
		{
			Screen.sleepTimeout = SleepTimeout.SystemSetting;
		}
	}
	public virtual PlatformType GetPlatformType()
	{
		return PlatformType.Dummy;
	}
}
