/*
 * Process-wide facade over one ISDKPlatform implementation, created on the first GetInstance call.
 * Init must run first: it initializes MobileSDK, picks the Android implementation and stores it.
 * Nearly every other method forwards straight to that implementation, so they need Init to have
 * run, and only Pause checks whether it has. The Is...Platform and GetStoreId helpers classify the
 * implementation by its PlatformType.
 */
using System;
using UnityEngine;


[Serializable()]
public class GamePlatform
{
	/// <summary>
	/// GetStoreId returns these member names through ToString.
	/// </summary>
	public enum Store
	{
		third		, 
		ios			,
		play		,
	}

	private static GamePlatform instance_;
	
	/// <summary>
	/// Only Init sets this, so it is null until Init has run.
	/// </summary>
	private ISDKPlatform sdkPlatform_;

	
	public static GamePlatform GetInstance()
	{
		if (instance_ == null)
		{
			instance_ = new GamePlatform();
		}
		
		return instance_;
	}
	
	/// <summary>
	/// Only an Android implementation is chosen here: VelneVia when PLATFORM matches, otherwise ND.
	/// The platform's own Init result is ignored, and Init always returns true.
	/// </summary>
	public virtual bool Init ()	
	{
		MobileSDK.InitSDK();

		Debug.Log( "[GamePlatform] Android" );
		// The choice rests on SystemConstant.PLATFORM, not on any check of the running device.
		if( SystemConstant.PLATFORM == PlatformGroupType.VelneVia )
		{
			this.sdkPlatform_ = new VelneViaAndroidSDKPlatform();
		}
		else
		{
			this.sdkPlatform_ = new NDAndroidSDKPlatform();
		}
		
		this.sdkPlatform_.Init();
		return true;
	}
	
	public virtual void SetInitSDK(bool val)
	{
		this.sdkPlatform_.SetInitSDK(val);
	}
	public virtual bool IsInitSDK()
	{
		return this.sdkPlatform_.IsInitSDK();
	}
	public virtual void Login(){this.sdkPlatform_.Login();}
	public virtual void DebugMode(){this.sdkPlatform_.DebugMode();}
	/// <summary>
	/// This is the only forwarding method that checks for a missing platform, so it does nothing
	/// before Init.
	/// </summary>
	public virtual void Pause()
	{
		if(this.sdkPlatform_ != null)
			this.sdkPlatform_.Pause();
	}
	
	/// <summary>
	/// The payment, account and UI calls below pass straight through, and each store's behaviour
	/// lives in the chosen ISDKPlatform subclass.
	/// </summary>
	public virtual void UniPay(string cooOrderSerial,string productId,string productName,double productPrice,double productOriginalPrice,int productCount,string payDescription){this.sdkPlatform_.UniPay(cooOrderSerial, productId, productName, productPrice,productOriginalPrice, productCount, payDescription);}
	public virtual void Pay(string orderId, string itemId){this.sdkPlatform_.Pay(orderId, itemId);}
	public virtual void PayConfirm(string itemId,double price){this.sdkPlatform_.PayConfirm(itemId,price);}
	public virtual void Logout(){this.sdkPlatform_.Logout();}
	public virtual void Quit(){this.sdkPlatform_.Quit();}
	
	public virtual void SwitchAccount(){this.sdkPlatform_.SwitchAccount();}
	public virtual bool IsLogined(){return this.sdkPlatform_.IsLogined();}
	
	public virtual void EnterPlatform(){this.sdkPlatform_.EnterPlatform();}
	public virtual void EnterAppBBS(){this.sdkPlatform_.EnterAppBBS();}
	public virtual void UserFeedBack(){this.sdkPlatform_.UserFeedBack();}
	public virtual void CheckUpdate(int nFlag){this.sdkPlatform_.CheckUpdate(nFlag);}
	
	public virtual string GetPlayerID(){return this.sdkPlatform_.GetPlayerID();}
	public virtual string GetUserName(){return this.sdkPlatform_.GetUserName();}
	
	/// <summary>
	/// These return the integer codes defined in LoginType and AccountType.
	/// </summary>
	public virtual int GetLoginType(){return this.sdkPlatform_.GetLoginType();}
	public virtual int GetAccountType(){return this.sdkPlatform_.GetAccountType();}
	public virtual void EnableLockScreen(bool val)
	{
		this.sdkPlatform_.EnableLockScreen(val);
	}
	
	public virtual PlatformType GetPlatformType()
	{
		return this.sdkPlatform_.GetPlatformType();
	}
	
	/// <summary>
	/// Returns true for either ND91 platform type, calling GetPlatformType again for each
	/// comparison.
	/// </summary>
	public virtual bool IsNDPlatform()
	{
		bool result = (this.GetPlatformType() == PlatformType.ND91IOS);
		if(!result)
		{
			result = (this.GetPlatformType() == PlatformType.ND91Android);
		}
		return result;
	}
	
	/// <summary>
	/// Follows the same pattern as IsNDPlatform, for the two VelneVia types.
	/// </summary>
	public virtual bool IsVelneViaPlatform()
	{
		bool result = (this.GetPlatformType() == PlatformType.VelneViaIOS);
		if(!result)
		{
			result = (this.GetPlatformType() == PlatformType.VelneViaAndroid);
		}
		
		return result;
	}
	
	/// <summary>
	/// Only the iOS PP type counts here, and no Android PP type is checked.
	/// </summary>
	public virtual bool IsPPPlatform()
	{
		return this.GetPlatformType() == PlatformType.PPIOS;
	}
	
	/// <summary>
	/// Only the VelneVia iOS and Android types map to ios or play; every other type, Dummy
	/// included, maps to third.
	/// </summary>
	public virtual string GetStoreId()
	{
		if( this.GetPlatformType() == PlatformType.VelneViaIOS  )
			return Store.ios						.ToString();
		else if( this.GetPlatformType() == PlatformType.VelneViaAndroid )
			return Store.play						.ToString();
		else 
			return Store.third						.ToString();
	}
}
