/// <summary>
/// Plunder request codes, under the names the rob screen uses; the values are NetProtocol's.
/// </summary>
public static class GameRequest
{
	public const short RqPillageEnemy = NetProtocol.ON_QUERY_ROB_ENEMY;
	public const short RqPillageReady = NetProtocol.ON_ROB;
	public const short RqFetchRobInfo = NetProtocol.ON_FETCH_ROB_INFO;
	public const short RqReduceRecoverTime = NetProtocol.ON_ROB_SPEEDUP;
}
