/*
 * Holds the names of the network message fields for the status code, the signature and the error
 * text.
 */
using System;

[Serializable]
public class NetStatus
{
    // sc 字段名称
    [NonSerialized()]
    public const string ON_STATUS_CODE = "sc";

    // 验签
    [NonSerialized()]
    public const string ON_SIGN = "sign";

    // 错误提示
    [NonSerialized()]
    public const string ON_ERROR_MSG = "errorMsg";
}
