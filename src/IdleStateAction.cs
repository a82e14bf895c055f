/// <summary>
/// Waits for the player: the enter button of the base panel takes taps again.
/// </summary>
[System.Serializable]
public class IdleStateAction : StateAction
{
	public override void OnEnter ()
	{
		EnterGamePanelUI enterPanel		= UIManager.GetInstance().GetBasePanel() as EnterGamePanelUI;
		if (enterPanel != null)
		{
			enterPanel.EnterState();
		}
	}
}
