// Stand-in for the phone platform SDK bridge on iOS and for the VelneVia SDK (the plugin class MobileSDK): no
// phone SDK runs here. It shares NDAndroid's one signed-in player, login message and unpaid payment answer;
// the rest does nothing.
public static class MobileSDK
{
	public const int SDK_TYPE_FACEBOOK			= 1;

	public static void InitSDK () {}
	public static void Init (int sdkType) {}
	public static void SetDebugMode () {}
	public static void Pause () {}
	public static void CheckUpdate (int nFlag) {}
	public static void EnterPlatform () {}
	public static void EnterAppBBS () {}
	public static void UserFeedBack () {}
	public static void PayConfirm (string itemId, double price) {}
	public static void GoURL (string url) {}

	public static bool IsInit ()
	{
		return true;
	}

	public static void Login ()
	{
		NDAndroid.login();
	}

	public static void SwitchAccount ()
	{
		NDAndroid.switchAccount();
	}

	public static void Logout ()
	{
		NDAndroid.loginOut();
	}

	public static bool IsLogined ()
	{
		return NDAndroid.isLogined();
	}

	public static string GetUin ()
	{
		return NDAndroid.getPlayerID();
	}

	public static string GetNickname ()
	{
		return NDAndroid.getNickname();
	}

	public static void UniPay (string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
	{
		NDAndroid.pay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
	}

	public static void Pay (string order, string itemId)
	{
		NDAndroid.pay(order, itemId, itemId, 0, 0, 1, string.Empty);
	}
}
