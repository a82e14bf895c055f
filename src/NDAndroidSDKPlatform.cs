/// <summary>
/// Android binding: each member forwards to the NDAndroid bridge.
/// </summary>
[System.Serializable]
public class NDAndroidSDKPlatform : ISDKPlatform
	{
		public NDAndroidSDKPlatform()
		{
		}
		
		public override bool Init()
		{
			NDAndroid.initSDK();
			return true;
		}
		
		public virtual void Login()
		{
			NDAndroid.login();
		}
		
		public virtual void DebugMode()
		{
			NDAndroid.debugMode();
		}
		
		public virtual void Pause()
		{
			NDAndroid.pause();
		}
		
		public virtual void UniPay(string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
		{
			NDAndroid.pay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
		}
		
		public override void Pay(string order, string itemId)
		{
		}
		
		public virtual void Logout()
		{
			NDAndroid.loginOut();
		}
		
		public virtual void Quit()
		{
			NDAndroid.NdQuit();
		}
		
		public virtual void SwitchAccount()
		{
			NDAndroid.switchAccount();
		}
		
		public virtual bool IsLogined()
		{
			return NDAndroid.isLogined();
		}
		
		public virtual void EnterPlatform()
		{
			NDAndroid.enter91();
		}
		
		public virtual void EnterAppBBS()
		{
			NDAndroid.enterBBS();
		}
		
		public virtual void UserFeedBack()
		{
			NDAndroid.enterFeedBack();
		}
		
		/// <summary>
		/// nFlag is ignored on Android.
		/// </summary>
		public virtual void CheckUpdate(int nFlag)
		{
			NDAndroid.checkUpdate();
		}
		
		public virtual string GetPlayerID()
		{
			// Concatenating with an empty string turns the SDK's player ID into a string.
			return (string.Empty + NDAndroid.getPlayerID());
		}
		
		public virtual string GetUserName()
		{
			return NDAndroid.getNickname();
		}
		
		/// <summary>
		/// The login type and account type are fixed on this platform, whatever the SDK reports.
		/// </summary>
		public virtual int GetLoginType()
		{
			return ((int)LoginType.Quick);
		}
		
		public virtual int GetAccountType()
		{
			return ((int)AccountType.GuestAccount);
		}
		
		public virtual PlatformType GetPlatformType()
		{
			return PlatformType.ND91Android;
		}
	}
