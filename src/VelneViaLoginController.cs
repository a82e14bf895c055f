/*
 * Runs the VelneVia sign-in panel. It checks the typed email and password, stores them in
 * VelneViaLoginManager and sends the sign-in request. The reply goes to OnLoginSuccess or
 * OnLoginFail, which the binding panel overrides to bind the account instead of finishing the game
 * login. Create loads the prefab and runs Init, so the labels and inputs are filled before the
 * player sees the panel.
 */
using UnityEngine;

/// <summary>
/// VelneVia account login panel: signs in with account and password (command 401), or opens the
/// sign-up panel.
/// </summary>
[System.Serializable]
public class VelneViaLoginController : UIRootComponent
{
	const string GUI_PATH							= "GUI/Login/VelneViaLoginPanel";
	
	public Transform	titleTrans;
	public Transform	loginLabelTrans;
	public Transform	signUpLabelTrans;
	
	public Transform	accountLabelTrans;
	public UIInput		accountUIInput;

	public Transform	passwordLabelTrans;
	public UIInput		passwordUIInput;
	
	public static VelneViaLoginController Create ()
	{
		GameObject uiObject				= GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		VelneViaLoginController script	= uiObject.GetComponent(typeof(VelneViaLoginController)) as VelneViaLoginController;
		script.Init();
		
		return script;
	}
	
	/// <summary>
	/// A saved account fills the inputs; otherwise they show what to enter.
	/// </summary>
	public virtual void Init ()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_account_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_sign_in"), loginLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_sign_up"), signUpLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_email"), accountLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_input_password"), passwordLabelTrans);
		
		// Saved credentials go into the inputs' text, so they can be sent without retyping;
		// otherwise only the hint is put on each input's label.
		if (VelneViaLoginManager.GetInstance().HasAccount())
		{
			accountUIInput.text	= VelneViaLoginManager.GetInstance().GetUserName();
			passwordUIInput.text	= VelneViaLoginManager.GetInstance().GetPassword();
		}
		else
		{
			accountUIInput.label.text	= LanguageManager.GetInstance().GetText("dialog_input_email_notify");
			passwordUIInput.label.text	= LanguageManager.GetInstance().GetText("dialog_input_password_notify");
		}
	}
	
	public virtual void OnLogin ()
	{
		// Each empty field stops the send with its own tip; the email is checked first, so with
		// both empty only the email tip shows.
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
		
		// The credentials are stored before the request goes out, because the success handlers
		// here and in the binding panel read the user name back from the manager.
		VelneViaLoginManager.GetInstance().SetUserName(accountUIInput.text);
		VelneViaLoginManager.GetInstance().SetPassword(passwordUIInput.text);
		
		// The command gets its own host and port, so this sign-in does not use the area server
		// address SocketManager holds.
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_VELNEVIA_LOGIN, OnLoginSuccess, OnLoginFail);
		command.UnAddGID();
		command.SetHost("203.0.113.10");
		command.SetPort(2234);
		command.AddField("account", accountUIInput.text);
		command.AddField("password", passwordUIInput.text);
		command.AddField("accountType", AccountType.Velnevia);
		SocketManager.GetInstance().Send(command);
	}
	
	/// <summary>
	/// The session takes the VelneVia account; the manager then saves it, closes the panels and
	/// finishes the login.
	/// </summary>
	protected virtual void OnLoginSuccess (JsonValue jsonData)
	{
		// The session takes the name and account type before VelneViaLoginSuccess runs, since that
		// handler saves the session.
		SessionManager.GetInstance().SetLoginName(VelneViaLoginManager.GetInstance().GetUserName());
		SessionManager.GetInstance().SetAccountType(AccountType.Velnevia);
		VelneViaLoginManager.GetInstance().VelneViaLoginSuccess(jsonData);
	}
	
	protected virtual void OnLoginFail (JsonValue jsonData)
	{
		VelneViaLoginManager.GetInstance().VelneViaLoginFail(jsonData);
	}
	
	/// <summary>
	/// End closes this panel once the sign-up panel is created; the binding panel overrides this to
	/// open its own sign-up panel.
	/// </summary>
	public virtual void OnSignUp ()
	{
		VelneViaSignUpController.Create();
		End();
	}
}
