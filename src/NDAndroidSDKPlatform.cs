/// <summary>
/// Implements ISDKPlatform on Android by forwarding each call to the static NDAndroid bridge.
/// Login, payment, logout, quitting, account switching and the platform screens all pass straight
/// through. Pay does nothing and CheckUpdate ignores its flag. The login type and account type are
/// fixed values, and GetPlatformType returns the Android value.
/// </summary>
[System.Serializable]
public class NDAndroidSDKPlatform : ISDKPlatform
	{
		public NDAndroidSDKPlatform()
		{
		}
		
		public override bool Init()
		{
			// Returns true without checking the outcome of the SDK call.
			NDAndroid.initSDK();
			return true;
		}
		
		public override void Login()
		{
			NDAndroid.login();
		}
		
		public override void DebugMode()
		{
			NDAndroid.debugMode();
		}
		
		public override void Pause()
		{
			NDAndroid.pause();
		}
		
		public override void UniPay(string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
		{
			NDAndroid.pay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
		}
		
		public override void Pay(string order, string itemId)
		{
		}
		
		public override void Logout()
		{
			NDAndroid.loginOut();
		}
		
		public override void Quit()
		{
			NDAndroid.NdQuit();
		}
		
		public override void SwitchAccount()
		{
			NDAndroid.switchAccount();
		}
		
		public override bool IsLogined()
		{
			return NDAndroid.isLogined();
		}
		
		public override void EnterPlatform()
		{
			NDAndroid.enter91();
		}
		
		public override void EnterAppBBS()
		{
			NDAndroid.enterBBS();
		}
		
		public override void UserFeedBack()
		{
			NDAndroid.enterFeedBack();
		}
		
		public override void CheckUpdate(int nFlag)
		{
			// nFlag is not passed on, so every call runs the same check.
			NDAndroid.checkUpdate();
		}
		
		public override string GetPlayerID()
		{
			// Concatenating with string.Empty turns whatever getPlayerID returns into a string,
			// and a null result becomes an empty string.
			return (string.Empty + NDAndroid.getPlayerID());
		}
		
		public override string GetUserName()
		{
			return NDAndroid.getNickname();
		}
		
		public override int GetLoginType()
		{
			// Both this and GetAccountType return constants, whatever account is logged in.
			return ((int)LoginType.quick);
		}
		
		public override int GetAccountType()
		{
			return ((int)AccountType.QuickGame);
		}
		
		public override PlatformType GetPlatformType()
		{
			return PlatformType.ND91Android;
		}
	}
