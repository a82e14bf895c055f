/// <summary>
/// Runs a guide item's event id as a navigator command.
/// </summary>
public class GuideEventHandler
{
	public static void Process(GuideItem item)
	{
        NavigatorManager.GetInstance().RunCommand(item.GetEventId());
	}
}
