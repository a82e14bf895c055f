/// <summary>
/// Takes the platform's player as the session's login (VelneVia logins set the session
/// themselves), saves it, shows the name and goes idle.
/// </summary>
[System.Serializable]
public class LoginFinishStateAction : StateAction
{
	public override void OnEnter ()
	{
		if (!GamePlatform.GetInstance().IsVelneViaPlatform())
		{
			SessionManager.GetInstance().SetLoginId(GamePlatform.GetInstance().GetPlayerID());
			SessionManager.GetInstance().SetLoginName(GamePlatform.GetInstance().GetUserName());
		}
		
		SessionManager.GetInstance().Save();
		LoginManager.GetInstance().RefreshPlayerName();
		LoginManager.GetInstance().UpdateState(LoginState.Idle);
	}
}
