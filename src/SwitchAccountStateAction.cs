/// <summary>
/// Switches the platform account; the platform's login notification moves on to LoginFinish.
/// </summary>
[System.Serializable]
public class SwitchAccountStateAction : StateAction
{
	public override void OnEnter ()
	{
		GamePlatform.GetInstance().SwitchAccount();
	}
}
