/// <summary>
/// Arena request codes, under the names the arena screen uses; the values are NetProtocol's.
/// </summary>
public static class SocketProtocal
{
	public const short ARENNA_QUERY = NetProtocol.ON_FETCH_ENEMIES;
	public const short ARENNA_ATTACK = NetProtocol.ON_BATTLE;
	public const short ARENNA_FETCH = NetProtocol.ON_GET_REWARD;
	public const short ARENA_BUY_BATTLE_TIMES = NetProtocol.ON_BUY_ARENA_COUNT;
}
