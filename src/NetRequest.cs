/*
 * Holds one request's code, JSON body and destination, plus three switches that NetCallable turns
 * into header flags: body GZip (1), compressed reply wanted (2) and develop (4).
 */
using System;

[Serializable]
public class NetRequest
{
	public short Code { get; set; }
	public string Body { get; set; }
	public string IP { get; set; }
	public int Port { get; set; }

	/// <summary>
	/// All three switches start false, so a plain request goes uncompressed with no flags set.
	/// </summary>
	private bool isRequestZip_;
	private bool isResponseZip_;
	private bool isDevelop_;

	public virtual void SetRequestZip(bool isZip)
	{
		isRequestZip_ = isZip;
	}

	public virtual bool IsRequestZip()
	{
		return isRequestZip_;
	}

	/// <summary>
	/// Asks the server to compress its reply.
	/// </summary>
	public virtual void SetResponseZip(bool isZip)
	{
		isResponseZip_ = isZip;
	}

	public virtual bool IsResponseZip()
	{
		return isResponseZip_;
	}

	public virtual void SetDevelop(bool isDevelop)
	{
		isDevelop_ = isDevelop;
	}

	public virtual bool IsDevelop()
	{
		return isDevelop_;
	}
}
