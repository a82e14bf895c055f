/*
 * Holds string codes for the timeout and server-maintenance errors.
 */
using System;

[Serializable]
public class ErrorStatus
{
    // 断线
    [NonSerialized()]
    public const string ON_TIMEOUT = "server_timeout";

    // 维护中
    [NonSerialized()]
    public const string ON_SERVER_MAINTAIN = "server_maintain";	
}
