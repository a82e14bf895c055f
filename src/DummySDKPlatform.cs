/*
 * Offline SDK platform that invents a local identity: Login stores a generated ID and a temporary
 * name in the session and finishes login at once, and later queries read them back from the
 * session.
 */
using UnityEngine;
using System;

[Serializable()]
public class DummySDKPlatform : ISDKPlatform{
	
	public DummySDKPlatform(){}

	public override bool Init()
	{
		return true; 
	}
	
	public override bool IsLogined()
	{
		return SessionManager.GetInstance().HasLoginId();
	}
	
	public override void Login()
	{
		IDBuilder builder = new IDBuilder();
		SessionManager.GetInstance().SetLoginId( builder.GetID() );
		SessionManager.GetInstance().SetLoginName( builder.GetTempName() );
		LoginManager.GetInstance().UpdateState( LoginState.LoginFinish );
	}
	
	public override string GetPlayerID()
	{
		return SessionManager.GetInstance().GetLoginId();
	}
	
	public override string GetUserName()
	{
		return SessionManager.GetInstance().GetLoginName();
	}
	
	public override int GetAccountType()
	{
		return AccountType.ND;
	}

	public override void SwitchAccount()
	{
		Login ();
	}

	/// <summary>
	/// This empty override stops the base class from changing Screen.sleepTimeout.
	/// </summary>
	public override void EnableLockScreen(bool val)
	{
	
	}
}
