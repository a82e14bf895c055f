// Stand-in for the phone platform SDK bridge on Android (the SDK's plugin class NDAndroid): no phone SDK runs
// here. Login signs in at once the player named by the settings GAME_SDK_USER_ID and GAME_SDK_USER_NAME and,
// as the native side does, answers by a message to the game's MobileSDKPlatformMsgHandler object. Payment
// answers unpaid through the same message; only a test sets PayAnswersPaid.
using System;
using UnityEngine;

public static class NDAndroid
{
	const string HANDLER_OBJECT					= "MobileSDKPlatformMsgHandler";

	/// <summary>
	/// Tests only: the next payments answer paid instead of cancelled.
	/// </summary>
	public static bool PayAnswersPaid;

	static bool isLogined_;

	public static void initSDK () {}
	public static void debugMode () {}
	public static void pause () {}
	public static void NdQuit () {}
	public static void enter91 () {}
	public static void enterBBS () {}
	public static void enterFeedBack () {}
	public static void checkUpdate () {}

	/// <summary>
	/// Signs in at once and sends the login notification with result code 0.
	/// </summary>
	public static void login ()
	{
		isLogined_								= true;
		SendMessage("kNdCPLoginNotification", "0");
	}

	public static void switchAccount ()
	{
		login();
	}

	public static void loginOut ()
	{
		isLogined_								= false;
	}

	public static bool isLogined ()
	{
		return isLogined_;
	}

	public static string getPlayerID ()
	{
		return Setting("GAME_SDK_USER_ID", "10001");
	}

	public static string getNickname ()
	{
		return Setting("GAME_SDK_USER_NAME", "Captain");
	}

	/// <summary>
	/// Answers with the buy result notification, text "orderId=...&amp;orderToken=&amp;result=cancel"
	/// (or result=paid once a test has set PayAnswersPaid).
	/// </summary>
	public static void pay (string cooOrderSerial, string productId, string productName, double productPrice, double productOriginalPrice, int productCount, string payDescription)
	{
		SendMessage("kNdCPBuyResultNotification", "orderId=" + cooOrderSerial + "&orderToken=&result=" + (PayAnswersPaid ? "paid" : "cancel"));
	}

	/// <summary>
	/// What the native side's UnitySendMessage does: nothing when the object is missing.
	/// </summary>
	static void SendMessage (string method, string text)
	{
		GameObject handler						= GameObject.Find(HANDLER_OBJECT);
		if (handler != null)
		{
			handler.SendMessage(method, text);
		}
	}

	static string Setting (string name, string fallback)
	{
		string value							= Environment.GetEnvironmentVariable(name);
		return string.IsNullOrEmpty(value) ? fallback : value;
	}
}
