/// <summary>
/// Loads the player's sailors (command 902), then cabins (901), then runs the after-login module
/// load and enters the ship. A failed load unloads the modules, as log-out does, and goes back to Idle.
/// </summary>
[System.Serializable]
public class LoadPlayerDataStateAction : StateAction
{
	public override void OnEnter ()
	{
		SocketManager.GetInstance().Send(new SocketNetCommand(NetProtocol.ON_LOADSAILORS, OnLoadSailors, OnLoadFail));
	}
	
	void OnLoadSailors (JsonValue jsonData)
	{
		PlayerInfo.GetInstance().GetCurShip().ClearSailors();
		PlayerInfo.GetInstance().LoadSailors(jsonData.Get("sailors"));
		SocketManager.GetInstance().Send(new SocketNetCommand(NetProtocol.ON_LOADCABINS, OnLoadCabins, OnLoadFail));
	}
	
	void OnLoadCabins (JsonValue jsonData)
	{
		SocketManager.GetInstance().LoadCabinSuccess(jsonData);
		GameModule.LoginedLoad();
		GameManager.GetInstance().Init();
	}
	
	void OnLoadFail (JsonValue jsonData)
	{
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
		GameModule.UnLoad();
		LoginManager.GetInstance().UpdateState(LoginState.Idle);
	}
}
