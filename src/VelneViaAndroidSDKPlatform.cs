/*
 * Android implementation that GamePlatform.Init picks when PLATFORM is VelneVia; nearly every call
 * forwards to the matching MobileSDK method. GamePlatform.Init has already called
 * MobileSDK.InitSDK before constructing it, so Init here only returns true.
 */
using UnityEngine;
using System;

/// <summary>
/// Android VelneVia platform backed by MobileSDK. Login state comes from the SDK, not from the
/// session.
/// </summary>
[Serializable()]
public class VelneViaAndroidSDKPlatform : ISDKPlatform{
	
	public VelneViaAndroidSDKPlatform(){}

	public override bool Init()
	{
		return true; 
	}

	public override void Login()
	{
		MobileSDK.Login();
	}
	
	public override void DebugMode()
	{
		MobileSDK.SetDebugMode();
	}
	public override void Pause()
	{
		MobileSDK.Pause();
	}
	
	public override void UniPay(string cooOrderSerial,string productId,string productName,double productPrice,double productOriginalPrice,int productCount,string payDescription)
	{
		MobileSDK.UniPay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
	}
	
	public override void Pay(string order, string itemId)
	{
		MobileSDK.Pay(order, itemId);
	}
	public override void PayConfirm(string itemId,double price)
	{
		MobileSDK.PayConfirm(itemId, price);
	}
	public override void Logout()
	{
		MobileSDK.Logout();
	}
	
	/// <summary>
	/// Account switching is left to the SDK, unlike the dummy platform, which logs in again
	/// locally.
	/// </summary>
	public override void SwitchAccount()
	{
		MobileSDK.SwitchAccount();
	}
	public override bool IsLogined()
	{
		return MobileSDK.IsLogined();
	}
	
	public override void EnterPlatform()
	{
		MobileSDK.EnterPlatform();
	}
	
	public override void EnterAppBBS()
	{
		MobileSDK.EnterAppBBS();
	}
	public override void UserFeedBack()
	{
		MobileSDK.UserFeedBack();
	}
	
	/// <summary>
	/// This empty override means update checks do nothing on this platform.
	/// </summary>
	public override void CheckUpdate(int nFlag)
	{
	}
	
	public override string GetPlayerID()
	{
		return MobileSDK.GetUin();
	}
	
	public override string GetUserName()
	{
		return MobileSDK.GetNickname();
	}
	
	/// <summary>
	/// These constants mark the platform as third-party login with the Velnevia account type.
	/// </summary>
	public override int GetLoginType()
	{
		return LoginType.third;
	}
	
	public override int GetAccountType()
	{
		return AccountType.Velnevia;
	}
	
	/// <summary>
	/// Because of this value, GamePlatform.GetStoreId returns play and IsVelneViaPlatform returns
	/// true.
	/// </summary>
	public override PlatformType GetPlatformType()
	{
		return PlatformType.VelneViaAndroid;
	}
}
