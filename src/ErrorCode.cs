/// <summary>
/// Reply statuses of the add-friend request, under the names the inquire dialog uses; the values
/// are NetStatusCode's.
/// </summary>
public static class ErrorCode
{
	public const int DATABASE_ERROR = NetStatusCode.JDBCException;
	public const int ALREADY_FRIEND = NetStatusCode.HAS_BEEN_FRIEND;
	public const int DONT_EXIST = NetStatusCode.PLAYER_ISNT_EXIST;
	public const int OUT_OF_RANGE = NetStatusCode.FRIEND_COUNT_LIMIT;
}
