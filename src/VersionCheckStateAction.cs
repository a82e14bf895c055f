/// <summary>
/// Lets the platform check for a newer app version, then goes on to the server check.
/// </summary>
[System.Serializable]
public class VersionCheckStateAction : StateAction
{
	public override void OnEnter ()
	{
		GamePlatform.GetInstance().CheckUpdate(0);
		LoginManager.GetInstance().UpdateState(LoginState.ServerMaintain);
	}
}
