/// <summary>
/// Tells the player when the chosen server is under maintenance, then goes on to the server
/// list.
/// </summary>
[System.Serializable]
public class ServerMaintainStateAction : StateAction
{
	public override void OnEnter ()
	{
		AreaServerInfo server			= SessionManager.GetInstance().GetCurrentServer();
		if (server != null && server.IsMaintain())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
		}
		
		LoginManager.GetInstance().UpdateState(LoginState.LoadServer);
	}
}
