/// <summary>
/// Points the game's requests at the chosen area server and opens the module load panel, which
/// syncs the configs (command 200) and moves on to PlayerLogin, or back to Idle on failure.
/// </summary>
[System.Serializable]
public class SyncConfigStateAction : StateAction
{
	public override void OnEnter ()
	{
		AreaServerInfo server			= SessionManager.GetInstance().GetCurrentServer();
		SocketManager.GetInstance().SetIPAddress(server.GetHost(), server.GetPort());
		GameModuleLoadController.Create();
	}
}
