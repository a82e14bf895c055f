using UnityEngine;

/// <summary>
/// Logs the session's account into the area server (command 1001). An existing profile is loaded
/// and moves on to LoadPlayerData; without one the character creation panel opens.
/// </summary>
[System.Serializable]
public class PlayerLoginStateAction : StateAction
{
	const string GAME_CREATE_PATH		= "GUI/Init/GameCreatePanel";
	
	public override void OnEnter ()
	{
		SocketNetCommand command		= new SocketNetCommand(NetProtocol.ON_LOGIN, OnLogin, OnLoginFail);
		command.UnAddGID();
		command.AddField("accountType", GamePlatform.GetInstance().GetAccountType());
		command.AddField("loginId", SessionManager.GetInstance().GetLoginId());
		command.AddField("isUpdateMac", 1);
		SocketManager.GetInstance().Send(command);
	}
	
	void OnLogin (JsonValue jsonData)
	{
		if (jsonData.Get("exist").GetInt() != 1)
		{
			// The panel's script runs by itself from Start.
			GameObject uiObject			= (GameObject)Object.Instantiate(Resources.Load(GAME_CREATE_PATH));
			uiObject.GetComponent(typeof(GameCreateUI));
			return;
		}
		
		SessionManager.GetInstance().Save();
		PlayerInfo.GetInstance().LoadBasic(jsonData);
		PlayerInfo.GetInstance().LoadedPostInit();
		LoginManager.GetInstance().UpdateState(LoginState.LoadPlayerData);
	}
	
	void OnLoginFail (JsonValue jsonData)
	{
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
		GameModule.UnLoad();
		LoginManager.GetInstance().UpdateState(LoginState.Idle);
	}
}
