using UnityEngine;
using System;

/// <summary>
/// iPhone客户端的SDK调用类
/// </summary>
[Serializable()]
public class VelneViaIOSSDKPlatform : ISDKPlatform
{
	/// <summary>
	/// iOS VelneVia platform. Login and account switching go through VelneViaLoginManager, and
	/// login state comes from the session login ID.
	/// </summary>
	public VelneViaIOSSDKPlatform(){}
	
	/// <summary>
	/// 初始化SDK信息, 用于获取用户账号信息.
	/// </summary>
	/// <returns><c>true</c>, if SD was inited, <c>false</c> otherwise.</returns>
	public override bool Init()
	{
		MobileSDK.Init(MobileSDK.SDK_TYPE_FACEBOOK);
		return true; 
	}
	
	/// <summary>
	/// 登录授权
	/// </summary>
	public override void Login()
	{
		VelneViaLoginManager.GetInstance().Login();
	}
	
	public override void DebugMode()
	{
		MobileSDK.SetDebugMode();
	}

	/// <summary>
	/// SDK中暂停功能
	/// </summary>
	public override void Pause()
	{
	}
	
	/// <summary>
	/// 给苹果的账户充值时调用该方法[这种方式支持在附加参数里填自己需要的订单信息]
	/// </summary>
	/// <param name="cooOrderSerial">游戏商cp方的订单号[必填]</param>
	/// <param name="productId">用户最初申请充值的道具名字[必填]</param>
	/// <param name="productName">苹果相应产品的商品ID[必填]</param>
	/// <param name="productPrice">单商品价格[必填]</param>
	/// <param name="productOriginalPrice">原始价格[必填]</param>
	/// <param name="productCount">商品个数[必填]</param>
	/// <param name="payDescription">游戏的其他附加支付参数,目前暂不做操作[选填]</param>
	public override void UniPay(string cooOrderSerial,string productId,string productName,double productPrice,double productOriginalPrice,int productCount,string payDescription)
	{
		MobileSDK.UniPay(cooOrderSerial, productId, productName, productPrice, productOriginalPrice, productCount, payDescription);
	}
	
	public override void Pay(string order, string itemId)
	{
		MobileSDK.Pay(order, itemId);
	}
	
	/// <summary>
	/// 调用  UniPay 接口，然后游戏进行通知服务器端订单的验证
	/// </summary>
	/// <param name="itemId">ItemId.</param>
	/// <param name="price">Price.</param>
	public override void PayConfirm(string itemId,double price)
	{
		MobileSDK.PayConfirm(itemId, price);
	}
	
	/// <summary>
	/// 使用这个接口与游戏登录界相结合
	/// </summary>
	public override void Logout()
	{
	}
	
	/// <summary>
	/// 若用户退出游戏时，猫游戏账户正处于登录状态，需要调用SwitchAccount接口。
	/// </summary>
	public override void SwitchAccount()
	{
		VelneViaLoginManager.GetInstance().SwitchAccount();
	}
	
	/// <summary>
	/// 检测用户是否登录
	/// </summary>
	/// <returns></returns>
	public override bool IsLogined()
	{
		return SessionManager.GetInstance().HasLoginId();
	}
	
	public override void EnterPlatform()
	{
	}
	
	public override void EnterAppBBS()
	{
	}
	
	/// <summary>
	/// 客户反馈
	/// </summary>
	public override void UserFeedBack()
	{
	}
	
	public override void CheckUpdate(int nFlag)
	{
		MobileSDK.CheckUpdate(nFlag);
	}
	
	public override string GetPlayerID()
	{
		return MobileSDK.GetUin();
	}
	
	public override string GetUserName()
	{
		return MobileSDK.GetNickname();
	}
	
	public override int GetLoginType()
	{
		return LoginType.third;
	}
	
	/// <summary>
	/// Returns the account type stored in the session, which may differ from the Velnevia constant.
	/// </summary>
	public override int GetAccountType()
	{
		return SessionManager.GetInstance().GetAccountType();
	}
	
	public override PlatformType GetPlatformType()
	{
		return PlatformType.VelneViaIOS;
	}

	/// <summary>
	/// 游戏运行时是否需要常亮
	/// </summary>
	public override void EnableLockScreen(bool val)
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
}
