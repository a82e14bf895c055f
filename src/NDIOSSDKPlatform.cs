using System;
using UnityEngine;
using Boo;
using Boo.Lang;
using Boo.Lang.Runtime;
/// <summary>
/// iOS binding: each member forwards to MobileSDK.
/// </summary>
[System.Serializable]
public class NDIOSSDKPlatform : ISDKPlatform
	{
		public NDIOSSDKPlatform()
		{
		}
		
		/// <summary>
		/// The SDK is marked not ready here. It becomes ready only when the platform's
		/// init-finished callback arrives.
		/// </summary>
		public override bool Init()
		{
			isInitSDK_ = false;
			return true;
		}
		
		public virtual void Login()
		{
			MobileSDK.Login();
		}
		
		public virtual void DebugMode()
		{
			MobileSDK.SetDebugMode();
		}
		
		public virtual void Pause()
		{
			MobileSDK.Pause();
		}
		
		public virtual void UniPay(string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
		{
			MobileSDK.UniPay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
		}
		
		public override void Pay(string order, string itemId)
		{
		}
		
		public virtual void Logout()
		{
			MobileSDK.Logout();
		}
		
		public virtual void SwitchAccount()
		{
			MobileSDK.SwitchAccount();
		}
		
		public virtual bool IsLogined()
		{
			return MobileSDK.IsLogined();
		}
		
		public virtual void EnterPlatform()
		{
			MobileSDK.EnterPlatform();
		}
		
		public virtual void EnterAppBBS()
		{
			MobileSDK.EnterAppBBS();
		}
		
		public virtual void UserFeedBack()
		{
			MobileSDK.UserFeedBack();
		}
		
		/// <summary>
		/// Does nothing on iOS.
		/// </summary>
		public virtual void CheckUpdate(int nFlag)
		{
		}
		
		/// <summary>
		/// On iOS the player ID is the SDK's uin string.
		/// </summary>
		public virtual string GetPlayerID()
		{
			return MobileSDK.GetUin();
		}
		
		public virtual string GetUserName()
		{
			return MobileSDK.GetNickname();
		}
		
		public virtual int GetLoginType()
		{
			// The login type and account type are fixed on this platform, as on Android.
			return ((int)LoginType.quick);
		}
		
		public virtual int GetAccountType()
		{
			return ((int)AccountType.QuickGame);
		}
		
		public virtual void EnableLockScreen(bool val)
		{
			if(val)
			{
				IOSUtility.EnableLockScreen();
			}
			else
			{
				IOSUtility.DisableLockScreen();
			}
		}
		
		public virtual PlatformType GetPlatformType()
		{
			return PlatformType.ND91IOS;
		}
	}
