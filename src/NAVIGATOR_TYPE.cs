/// <summary>
/// Keys of the screen positions the base panel records for the guide. The guide looks a position
/// up by its step's event id, which is also the navigator command the step runs, so each key is
/// the NavigatorManager command or page of the button or cabin at that position. TYPE_ALL and
/// TYPE_ALL + 1 are the menu's open and close.
/// </summary>
public static class NAVIGATOR_TYPE
{
	public const int TYPE_ALL = NavigatorManager.BASE_COMMAND_NAV_OPEN;
	public const int TYPE_USERINFO = NavigatorManager.PAGE_USER_INFO;
	public const int TYPE_TASK = NavigatorManager.PAGE_TASK;
	public const int TYPE_SKILLS = NavigatorManager.PAGE_SKILL;
	public const int TYPE_ARENA = NavigatorManager.PAGE_ARENA;
	public const int TYPE_TRANSCRIPT = NavigatorManager.PAGE_TRANSCRIPT;
	public const int TYPE_LIVING = NavigatorManager.COMMAND_CABIN_FIRST_LIVING_SELECT;
	public const int TYPE_MILITARY_ONE = NavigatorManager.COMMAND_CABIN_FIRST_MILITARY_SELECT;
	public const int TYPE_BUSINESS_ONE = NavigatorManager.COMMAND_CABIN_FIRST_BUSINESS_SELECT;
	public const int TYPE_BUSINESS_TWO = NavigatorManager.COMMAND_CABIN_SECOND_BUSINESS_SELECT;
	public const int TYPE_BUSINESS_THREE = NavigatorManager.COMMAND_CABIN_THIRD_BUSINESS_SELECT;
}
