/// <summary>
/// Values of the armament level-up: YES is the "card" field's yes, ARMAMENT_REINFORCE_FAIL the
/// reply status of a failed attempt (NetStatusCode's).
/// </summary>
public static class STATUS
{
	public const int YES = 1;
	public const int ARMAMENT_REINFORCE_FAIL = NetStatusCode.ARMAMENT_REINFORCE_FAIL;
}
