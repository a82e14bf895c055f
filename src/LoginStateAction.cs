/// <summary>
/// Signs in through the platform; the platform's login notification moves on to LoginFinish.
/// </summary>
[System.Serializable]
public class LoginStateAction : StateAction
{
	public override void OnEnter ()
	{
		GamePlatform.GetInstance().Login();
	}
}
