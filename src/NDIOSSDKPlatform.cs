/*
 * Implements ISDKPlatform on iOS by forwarding calls to the MobileSDK bridge, and screen-lock
 * control to IOSUtility. Init calls no SDK: it clears the inherited isInitSDK_ flag and returns
 * true. Pay and CheckUpdate do nothing, the login and account types are fixed, and GetPlatformType
 * returns the iOS value.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang;
using Boo.Lang.Runtime;
[System.Serializable]
public class NDIOSSDKPlatform : ISDKPlatform
	{
		public NDIOSSDKPlatform()
		{
		}
		
		public override bool Init()
		{
			isInitSDK_ = false;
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
		
		public override void UniPay(string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
		{
			MobileSDK.UniPay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
		}
		
		public override void Pay(string order, string itemId)
		{
		}
		
		public override void Logout()
		{
			MobileSDK.Logout();
		}
		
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
		
		public override void CheckUpdate(int nFlag)
		{
		}
		
		public override string GetPlayerID()
		{
			// The SDK's GetUin value is passed through unchanged, and the login handler compares
			// it with the session login ID.
			return MobileSDK.GetUin();
		}
		
		public override string GetUserName()
		{
			return MobileSDK.GetNickname();
		}
		
		public override int GetLoginType()
		{
			return ((int)LoginType.quick);
		}
		
		public override int GetAccountType()
		{
			return ((int)AccountType.QuickGame);
		}
		
		public override void EnableLockScreen(bool val)
		{
			// true enables the screen lock through IOSUtility and false disables it.
			if(val)
			{
				IOSUtility.EnableLockScreen();
			}
			else
			{
				IOSUtility.DisableLockScreen();
			}
		}
		
		public override PlatformType GetPlatformType()
		{
			return PlatformType.ND91IOS;
		}
	}
