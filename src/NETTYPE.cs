/// <summary>
/// Request code of the armament level-up; the value is NetProtocol's.
/// </summary>
public static class NETTYPE
{
	public const short ARMAMENT_LEVEL = NetProtocol.ON_ARMAMENT_REINFORCE;
}
