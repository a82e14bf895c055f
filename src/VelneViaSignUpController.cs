/*
 * A sign-up panel for a new account that finishes login directly. Create instantiates the prefab
 * and runs Init to fill the localized labels. OnSignUp validates the account, the password and the
 * repeated password, then VelneViaSignUp sends the request with account type 1. On success the uin
 * and user name go into SessionManager, the credentials are saved through VelneViaLoginManager,
 * login moves to LoginFinish and the panel ends. On failure a localized tip is shown and the panel
 * stays open.
 */
using UnityEngine;
using System.Text;
using Boo.Lang;

[System.Serializable]
public class VelneViaSignUpController : UIRootComponent
{
	const string GUI_PATH							= "GUI/Login/VelneViaSignUpPanel";
	
	public Transform titleTrans;
	public Transform	signUpLabelTrans;
	
	public Transform	accountLabelTrans;
	public UIInput		accountUIInput;
	public Transform	accountLeftLabelTrans;
	public Transform	accountRightLabelTrans;

	public Transform	passwordLabelTrans;
	public UIInput		passwordUIInput;
	public Transform	passwordLeftLabelTrans;
	public Transform	passwordRightLabelTrans;

	public Transform	rePasswordLabelTrans;
	public UIInput		rePasswordUIInput;
	public Transform	rePasswordLeftLabelTrans;
	public Transform	rePasswordRightLabelTrans;

	
	public static VelneViaSignUpController Create ()
	{
		GameObject uiObject				= GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		// If the prefab lacks this component, script is null and Init throws.
		VelneViaSignUpController script	= uiObject.GetComponent(typeof(VelneViaSignUpController)) as VelneViaSignUpController;
		script.Init();
		
		return script;
	}
	
	public virtual void Init ()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_account_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_sign_up"), signUpLabelTrans);
		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_email"), accountLabelTrans);		
		accountUIInput.label.text		= LanguageManager.GetInstance().GetText("dialog_input_email_notify");		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_need"), accountLeftLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_input_email_tip_notify"), accountRightLabelTrans);
		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_password"), passwordLabelTrans);
		passwordUIInput.label.text	= LanguageManager.GetInstance().GetText("dialog_input_password_notify");		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_need"), passwordLeftLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_input_password_tip_notify"), passwordRightLabelTrans);
		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_repassword"), rePasswordLabelTrans);		
		rePasswordUIInput.label.text	= LanguageManager.GetInstance().GetText("dialog_input_repassword_notify");		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_need"), rePasswordLeftLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_input_repassword_tip_notify"), rePasswordRightLabelTrans);
	}
	
	public virtual void OnSignUp ()
	{
		// Validation stops at the first failing check and shows one tip: empty account, then empty
		// password, then passwords that differ.
		if (string.IsNullOrEmpty(accountUIInput.text))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_input_email_need_notify"));
			return;
		}
		
		if (string.IsNullOrEmpty(passwordUIInput.text))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_input_password_need_notify"));
			return;
		}
		
		// Ordinal comparison, so letter case matters.
		if (!passwordUIInput.text.Equals(rePasswordUIInput.text))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_input_repassword_fail_notify"));
			return;
		}
		
		VelneViaSignUp(accountUIInput.text, passwordUIInput.text);
	}
	
	public virtual void VelneViaSignUp (string account, string password)
	{
		// Each reply goes through JsonCallable, which passes its first argument to the handler as
		// a JsonValue, or null.
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_VELNEVIA_SIGN_UP, 
			new JsonCallable(VelneViaSignUpSuccess), new JsonCallable(VelneViaSignUpFail));
		command.UnAddGID();
		command.SetHost("203.0.113.10");
		command.SetPort(2234);
		command.AddField("account", account);
		command.AddField("password", password);
		command.AddField("accountType", 1);
		
		// The user name and password are put on VelneViaLoginManager now so that Save in the
		// success handler writes them; that handler also reads the user name back as the login
		// name.
		VelneViaLoginManager.GetInstance().SetUserName(account);
		VelneViaLoginManager.GetInstance().SetPassword(password);
		
		// The session account type is set before the reply, unlike the binding panel, which
		// records type 1 only after success.
		SessionManager.GetInstance().SetAccountType(1);

		SocketManager.GetInstance().Send(command);
	}
	
	void VelneViaSignUpSuccess (JsonValue jsonData)
	{		
		// The uin goes straight into the session login ID, with no binding step.
		SessionManager.GetInstance().SetLoginId(jsonData.Get("uin").GetString());
		SessionManager.GetInstance().SetLoginName(VelneViaLoginManager.GetInstance().GetUserName());
		
		VelneViaLoginManager.GetInstance().Save();

		// The state change happens first, and End then closes the panel.
		LoginManager.GetInstance().UpdateState(LoginState.LoginFinish);
		End();
	}
	
	void VelneViaSignUpFail (JsonValue jsonData)
	{
		int statusCode					= NetUtility.GetStatusCode(jsonData);
		// Unlisted status codes show no tip, and the panel stays open for another try.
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
	}
	
	/// <summary>
	/// Closing without signing up still moves login to LoginFinish, unlike the binding panel's
	/// OnClose, which only ends the panel.
	/// </summary>
	public virtual void OnClose ()
	{
		LoginManager.GetInstance().UpdateState(LoginState.LoginFinish);
		End();
	}	
}
