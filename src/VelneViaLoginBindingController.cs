using UnityEngine;

/// <summary>
/// Binds the playing account to a VelneVia account: signs in to it (command 401) and binds it
/// (command 202), or opens the binding sign-up panel.
/// </summary>
[System.Serializable]
public class VelneViaLoginBindingController : VelneViaLoginController
{
	const string BINDING_GUI_PATH					= "GUI/Login/VelneViaLoginBindingPanel";
	
	public static new VelneViaLoginBindingController Create ()
	{
		GameObject uiObject						= GameObject.Instantiate(Resources.Load(BINDING_GUI_PATH)) as GameObject;
		VelneViaLoginBindingController script	= uiObject.GetComponent(typeof(VelneViaLoginBindingController)) as VelneViaLoginBindingController;
		script.Init();
		
		return script;
	}
	
	protected override void OnLoginSuccess (JsonValue jsonData)
	{
		VelneViaLoginManager.GetInstance().SetLoginId(jsonData.Get("uin").GetString());
		VelneViaLoginManager.GetInstance().SetLoginName(VelneViaLoginManager.GetInstance().GetUserName());
		VelneViaLoginManager.GetInstance().SetAccountType(AccountType.Velnevia);
		
		VelneViaLoginManager.GetInstance().BindingAccount(new ActionCallable(OnClose));
	}
	
	/// <summary>
	/// A failed sign-in leaves the panel open and the game's login state alone.
	/// </summary>
	protected override void OnLoginFail (JsonValue jsonData)
	{
	}
	
	public override void OnSignUp ()
	{
		VelneViaSignUpBindingController.Create();
		End();
	}
	
	public virtual void OnClose ()
	{
		End();
	}
}
