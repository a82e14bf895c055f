/// <summary>
/// Navigator commands that show the daily-task button and its state on the base panel; the values
/// are NavigatorManager's.
/// </summary>
public static class NavigatorCommandDefine
{
	public const int DAILY_TASK_ENABLE = NavigatorManager.BASE_COMMAND_DISPLAY_DAILY_TASK;
	public const int DAILY_TASK_NONE = NavigatorManager.BASE_COMMAND_NOT_DISPLAY_DAILY_TASK;
	public const int DAILY_TASK_UNSTART = NavigatorManager.BASE_COMMAND_DISPLAY_DAILY_TASK_UNSTART_STATE;
	public const int DAILY_TASK_START = NavigatorManager.BASE_COMMAND_DISPLAY_DAILY_TASK_START_STATE;
	public const int DAILY_TASK_FINISH = NavigatorManager.BASE_COMMAND_DISPLAY_DAILY_TASK_FINISH_STATE;
}
