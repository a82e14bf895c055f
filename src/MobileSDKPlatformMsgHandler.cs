/*
 * Receives string notifications from the native mobile SDK, each delivered by method name to this
 * object, and turns them into game actions. A login notification either rebinds the account, logs
 * out on a mismatch or finishes the login, depending on the scene and the platform. A buy result
 * arrives as a "key=value&key=value" string. It may be sent to the server for order checking, and
 * is then followed by up to five time-sync requests thirty seconds apart, counted down through
 * count_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Boo;
using Boo.Lang;
[System.Serializable]
	public class MobileSDKPlatformMsgHandler : MonoBehaviour
	{
		[System.NonSerialized]
		private const string ORDER_ID_FIELD = "orderId";
		
		[System.NonSerialized]
		private const string ORDER_TOKEN_FIELD = "orderToken";
		
		[System.NonSerialized]
		private const int MAX_COUNT = 5;
		
		[System.NonSerialized]
		private const int TIME_STEP = 30;
		
		/// <summary>
		/// Number of sync polls left. Each buy result sets it to MAX_COUNT, and each
		/// GetBuyNotifyStep decrements it.
		/// </summary>
		private int count_;
		
		public virtual void Awake()
		{
			// Keeps the handler alive across scene loads, so notifications still find it.
			UnityEngine.Object.DontDestroyOnLoad(gameObject);
		}
		
		public virtual void Start()
		{
		}
		
		public virtual void Update()
		{
		}
		
		public virtual void kNdCPInitDidFinishNotification(string val)
		{
			NDMsgLog(("[kNdCPInitDidFinishNotification] : " + val));
			GamePlatform.GetInstance().SetInitSDK(true);
		}
		
		public virtual void kNdCPLoginNotification(string val)
		{
			NDMsgLog(("[kNdCPLoginNotification] : " + val));
			HTScene currentScene = HTSceneManager.GetInstance().GetCurrentScene();
			// Outside LoadScene the login is checked against the running session. Inside LoadScene
			// the login flow is completed.
			if(!currentScene.GetName().Equals("LoadScene"))
			{
				// A third-platform account on VelneVia is rebound to the new player ID rather than
				// logged out.
				if(GamePlatform.GetInstance().IsVelneViaPlatform() && SessionManager.GetInstance().GetAccountType() == ((int)AccountType.Facebook))
				{
					VelneViaLoginManager.GetInstance().SetLoginName(GamePlatform.GetInstance().GetUserName());
					VelneViaLoginManager.GetInstance().VelneViaThirdBindingAccount(GamePlatform.GetInstance().GetPlayerID());
				}
				else if(SessionManager.GetInstance().GetLoginId() != GamePlatform.GetInstance().GetPlayerID() || !GamePlatform.GetInstance().IsLogined())
				{
					// A session login ID that differs from the platform player ID, or a lost
					// platform login, means the session no longer matches.
					NavigatorManager.GetInstance().Logout();
				}
			}
			else
			{
				if(GamePlatform.GetInstance().IsVelneViaPlatform())
				{
					// On VelneVia, third-platform accounts are bound and other account types log
					// in with their session account type. Other platforms just finish the login
					// state.
					if(SessionManager.GetInstance().GetAccountType() == ((int)AccountType.Facebook))
					{
						VelneViaLoginManager.GetInstance().SetLoginName(GamePlatform.GetInstance().GetUserName());
						VelneViaLoginManager.GetInstance().VelneViaThirdBindingAccount(GamePlatform.GetInstance().GetPlayerID());
					}
					else
					{
						SessionManager.GetInstance().SetLoginName(GamePlatform.GetInstance().GetUserName());
						VelneViaLoginManager.GetInstance().VelneViaThirdLogin(GamePlatform.GetInstance().GetPlayerID(), SessionManager.GetInstance().GetAccountType());
					}
				}
				else
				{
					LoginManager.GetInstance().UpdateState(LoginState.LoginFinish);
				}
			}
		}
		
		public virtual void kNdCPBuyResultNotification(string val)
		{
			NDMsgLog("[kNdCPBuyResultNotification]");
			HandleBuyResult(ToJsonValue(val));
			// A second buy result during polling resets the count and starts another chain, and
			// both chains decrement this same counter.
			count_ = MAX_COUNT;
			GetBuyNotifyCallback();
		}
		
		protected virtual void HandleBuyResult(JsonValue jsonData)
		{
			// Order verification runs only on VelneVia. Other platforms just get the polling.
			if(GamePlatform.GetInstance().IsVelneViaPlatform())
			{
				RequestPayAppStore(jsonData.Get(ORDER_ID_FIELD).GetString(), jsonData.Get(ORDER_TOKEN_FIELD).GetString());
			}
		}
		
		public virtual void GetBuyNotifyCallback()
		{
			StartCoroutine(GetBuyNotifyStep());
		}
		
		/// <summary>
		/// Trace from count_ = 5: each step waits 30 seconds, sends a sync while count_ is above 0,
		/// schedules the next step and then decrements. Requests go out at 30, 60, 90, 120 and 150
		/// seconds. The step at 180 seconds sees 0 and stops.
		/// </summary>
		public virtual IEnumerator GetBuyNotifyStep()
		{
			yield return new WaitForSeconds( (TIME_STEP) );
			if(count_ > 0)
			{
				GetBuyNotifyCommand();
				GetBuyNotifyCallback();
			}
			count_--;
		}
		
		protected virtual void GetBuyNotifyCommand()
		{
			SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_SYNC_TIME, new ActionCallable(GetBuyNotifyCommandSuccess));
			// The command is sent with blocking and global handling both turned off.
			command.SetIsBlock(false);
			command.SetDoGlobalHandle(false);
			SocketManager.GetInstance().Send(command);
		}
		
		protected virtual void GetBuyNotifyCommandSuccess(JsonValue jsonData)
		{
			long serverTime;
			serverTime = default(long);
			// The game clock is updated only when the reply carries "tc"; otherwise it is left
			// unchanged.
			if(!jsonData.Get("tc").IsNull())
			{
				serverTime = jsonData.Get("tc").GetLong();
				GameManager.GetInstance().SetCurrentTime(serverTime);
			}
		}
		
		public virtual void kNdCPLeavePlatformNotification(string val)
		{
			NDMsgLog(("[kNdCPLeavePlatformNotification] : " + val));
		}
		
		public virtual void kNdCPSessionInvalidNotification(string val)
		{
			NDMsgLog(("[kNdCPSessionInvalidNotification] : " + val));
			GamePlatform.GetInstance().Login();
		}
		
		public virtual void appVersionUpdateDidFinish(string val)
		{
			NDMsgLog(("[appVersionUpdateDidFinish] : " + val));
		}
		
		/// <summary>
		/// The command carries its own host and port. The order ID goes out under "orderNo", while
		/// the token keeps the "orderToken" key. On success, iapId and price are passed to
		/// PayConfirm.
		/// </summary>
		protected virtual void RequestPayAppStore(string orderId, string orderToken)
		{
			SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_PAY_APPSTORE, new ActionCallable(RequestPayAppStoreSuccess));
			command.SetHost("203.0.113.10");
			command.SetPort(2234);
			command.AddField("orderNo", orderId);
			command.AddField(ORDER_TOKEN_FIELD, orderToken);
			SocketManager.GetInstance().Send(command);
		}
		
		protected virtual void RequestPayAppStoreSuccess(JsonValue jsonData)
		{
			GamePlatform.GetInstance().PayConfirm(jsonData.Get("iapId").GetString(), jsonData.Get("price").GetFloat());
		}
		
		public virtual void NDMsgLog(string val)
		{
			Debug.Log(("[NDMsgHandler] Rec : " + val));
		}
		
		public virtual JsonValue ToJsonValue(string val)
		{
			// A null or empty string returns JsonNull.
			JsonValue @object = JsonNull.GetInstance();
			if(string.IsNullOrEmpty(val))
			{
				return @object;
			}
			try
			{
				JsonValue fields = JsonValue.Object();
				// Example: "orderId=A1&orderToken=T9" gives orderId A1 and orderToken T9. A pair
				// without '=' makes pair[1] throw, and the catch then returns JsonNull, dropping
				// the pairs already read. Text after a second '=' in a pair is dropped.
				string[] pairs = val.Split('&');
				for(int i = 0; i < pairs.Length; i++)
				{
					string[] pair = pairs[i].Split('=');
					fields.Add(pair[0], pair[1]);
				}
				@object = fields;
			}
			catch(Exception)
			{
			}
			return @object;
		}
		
		public virtual void Main()
		{
		}
	}
