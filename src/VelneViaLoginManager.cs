/*
 * A lazily created singleton that holds the account credentials and the binding in progress. Init
 * loads the user name and password from the JSON file at CONFIG_PATH, and Save writes them back.
 * Binding takes two steps: VelneViaThirdBindingAccount gets a new login ID from the server, then
 * BindingAccount sends it with the session's current login ID and an MD5 sign. When that succeeds,
 * this object's login ID, name and account type are copied into the session and the stored
 * callback runs once.
 */
using UnityEngine;
using System.IO;
using System.Text;
using Boo.Lang;

[System.Serializable]
public class VelneViaLoginManager 
{
	const string CONFIG_PATH						= "UserDataVelneVia";
	
	static VelneViaLoginManager						instance_;
	
	string											userName_;
	string											password_;
	string											loginId_;
	int												accountType_;

	string											loginName_;
	/// <summary>
	/// Callback for the binding in flight; BindingAccount replaces it, and BindingAccountSuccess
	/// runs it and then clears it.
	/// </summary>
	ICallable										bindingCallabck_;
	
	public static VelneViaLoginManager GetInstance ()
	{
		if (instance_ == null)
		{
			instance_					= new VelneViaLoginManager();
			// Init runs right after creation, so the first GetInstance call reads the saved
			// credentials from disk.
			instance_.Init();
		}
		
		return instance_;
	}
	
	public virtual void Init ()
	{
		bindingCallabck_				= null;
		JsonValue json					= HTUtility.ReadJsonFromFile(CONFIG_PATH);
		// With no saved file both fields stay empty, so HasAccount returns false.
		if (json == null)
		{
			userName_					= string.Empty;
			password_					= string.Empty;
		}
		else
		{
			userName_					= json.Get("userName").GetString();
			password_					= json.Get("password").GetString();
		}
	}
	
	public virtual void Clear ()
	{
	}
	
	public virtual void Save ()
	{
		JsonValue json					= new JsonValue();
		json.Add("userName", userName_);
		json.Add("password", password_);
		HTUtility.WriteJsonToFile(json, CONFIG_PATH);		
	}
	
	public virtual bool HasAccount ()
	{
		bool isHas						= !string.IsNullOrEmpty(userName_);
		if (isHas)
		{
			isHas						= !string.IsNullOrEmpty(password_);
		}
		
		return isHas;
	}

	public virtual void Login()
	{
		VelneViaLoginController.Create();
	}

	
	public virtual void VelneViaThirdLogin (string account, int type)
	{		
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_VELNEVIA_LOGIN, new JsonCallable(VelneViaLoginSuccess), new JsonCallable(VelneViaLoginFail));
		command.UnAddGID();
		command.SetHost("203.0.113.10");
		command.SetPort(2234);
		command.AddField("account", account);
		command.AddField("accountType", type);
		
		// The account type is stored in the session before the reply arrives.
		SessionManager.GetInstance().SetAccountType(type);

		SocketManager.GetInstance().Send(command);
	}
	
	public virtual void VelneViaLoginSuccess (JsonValue jsonData)
	{	

		// The server's uin becomes the session login ID before the credentials are saved and all
		// UI is closed.
		SessionManager.GetInstance().SetLoginId(jsonData.Get("uin").GetString());
		GetInstance().Save();
		UIManager.GetInstance().CloseAllUI();
		LoginManager.GetInstance().UpdateState(LoginState.LoginFinish);
	}
	
	public virtual void VelneViaLoginFail (JsonValue jsonData)
	{
		int statusCode					= NetUtility.GetStatusCode(jsonData);
		// Each listed status code maps to one localized tip and any other code shows none; every
		// failure path still moves login to LoginFinish.
		if (statusCode == 10003)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_1_notify"));
		}
		else if (statusCode == 10008)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_2_notify"));
		}
		else if (statusCode == 10009)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_3_notify"));
		}
		else if (statusCode == 10010)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_4_notify"));
		}
		else if (statusCode == 10015)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_5_notify"));
		}
		else if (statusCode == 10016)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_6_notify"));
		}
		else if (statusCode == 10102)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sign_up_fail_7_notify"));
		}	
		else if (statusCode == 100)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
		}
		
		
		
		LoginManager.GetInstance().UpdateState(LoginState.LoginFinish);
	}
	
	public virtual void VelneViaThirdBindingAccount (string account)
	{
		// Uses the same protocol as login, but the reply is routed into the binding chain rather
		// than finishing login.
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_VELNEVIA_LOGIN, new JsonCallable(VelneViaThirdBindingAccountSuccess), new JsonCallable(VelneViaThirdBindingAccountFail));
		command.UnAddGID();
		command.SetHost("203.0.113.10");
		command.SetPort(2234);
		command.AddField("account", account);
		// The account type comes from this manager, so SetAccountType must be called before this
		// request is sent.
		command.AddField("accountType", GetAccountType());

		SocketManager.GetInstance().Send(command);
	}
	
	void VelneViaThirdBindingAccountSuccess (JsonValue jsonData)
	{
		// The new uin is stored here and not in the session, so BindingAccount can send it as
		// loginId alongside the session's old login ID.
		GetInstance().SetLoginId(jsonData.Get("uin").GetString());

		// A null callback means nothing extra runs after the binding succeeds.
		BindingAccount(null);
	}
	
	void VelneViaThirdBindingAccountFail (JsonValue jsonData)
	{
	}
	
	public virtual void BindingAccount (ICallable callback)
	{
		bindingCallabck_				= callback;
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_BINDING_ACCOUNT, 
			new JsonCallable(BindingAccountSuccess), new JsonCallable(BindingAccountFail));
		command.AddField("oldLoginId", SessionManager.GetInstance().GetLoginId());
		command.AddField("loginId", GetLoginId());
		command.AddField("accountType", GetAccountType());
		
		// The fields are joined in this fixed order and the key is appended. The MD5 of the whole
		// string is sent as sign, so changing the order or any field value changes the signature.
		string signString				= "gpId=" + PlayerInfo.GetInstance().GetUserId() + 
			"&oldLoginId=" + SessionManager.GetInstance().GetLoginId() + 
			"&loginId=" + GetLoginId() + 
			"&accountType=" + GetAccountType() +
			"&key=" + "YOUR_SIGN_KEY";
		string sign						= Md5Sum.Encode(signString);
		
		command.AddField("sign", sign);
		
		SocketManager.GetInstance().Send(command);
	}
	
	void BindingAccountSuccess (JsonValue jsonData)
	{
		// Only after the server confirms do the pending ID, name and type replace the session
		// values; then both stores are saved.
		SessionManager.GetInstance().SetLoginId(GetLoginId());
		SessionManager.GetInstance().SetLoginName(GetLoginName());
		SessionManager.GetInstance().SetAccountType(GetAccountType());
		SessionManager.GetInstance().Save();
		GetInstance().Save();
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_account_binding_success_notify"));
		
		if (bindingCallabck_ != null)
		{
			// Cleared after the call so that a later binding success cannot run it a second time.
			bindingCallabck_.Call(new object[0]);
			bindingCallabck_			= null;
		}
	}
	
	void BindingAccountFail (JsonValue jsonData)
	{
		
	}

	
	public virtual void SwitchAccount ()
	{
		Login();
	}
	
	public virtual void SetUserName (string val)
	{
		userName_						= val;
	}
	
	public virtual string GetUserName ()
	{
		return userName_;
	}
	
	public virtual void SetPassword (string val)
	{
		password_						= val;
	}
	
	public virtual string GetPassword ()
	{
		return password_;
	}
	
	public virtual void SetLoginId (string val)
	{
		loginId_						= val;
	}
	
	public virtual string GetLoginId ()
	{
		return loginId_;
	}
	
	public virtual bool HasLoginId ()
	{
		return !string.IsNullOrEmpty(loginId_);
	}
	
	public virtual void SetLoginName (string val)
	{
		loginName_						= val;
	}
	
	public virtual string GetLoginName ()
	{
		return loginName_;
	}
	
	public virtual void SetAccountType (int type)
	{
		accountType_					= type;
	}
	
	public virtual int GetAccountType ()
	{
		return accountType_;
	}
}
