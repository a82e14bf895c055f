/// <summary>
/// Request code of the cabin build strategies; the value is NetProtocol's.
/// </summary>
public static class SocketCommand
{
	public const short BUILD_CABIN = NetProtocol.ON_BUILD_CABIN;
}
