using System;

[Serializable]
public class NetResponse
{
	/// <summary>
	/// The request's code, or NetProtocol.ON_MAINTAIN when the server is under maintenance.
	/// </summary>
	public short Code { get; set; }
	public string Body { get; set; }
}
