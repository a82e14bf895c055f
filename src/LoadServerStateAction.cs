/// <summary>
/// When the server list asked at startup gave no server, opens the server panel, which asks for
/// the list again; then goes on to the platform login.
/// </summary>
[System.Serializable]
public class LoadServerStateAction : StateAction
{
	public override void OnEnter ()
	{
		if (SessionManager.GetInstance().IsShouldLoadServer())
		{
			SelectServerController.Create();
		}
		
		LoginManager.GetInstance().UpdateState(LoginState.Login);
	}
}
