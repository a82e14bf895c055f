/// <summary>
/// Request code of the treasure-map battle; the value is NetProtocol's.
/// </summary>
public static class SocketNetCommandType
{
	public const short Treasure = NetProtocol.ON_TREASURE_FIGHT;
}
