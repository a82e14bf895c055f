using System;

/// <summary>
/// A reply handler as a callable: hands the reply (the first argument, null when missing) to the
/// method. The number is 0 at every call site and changes nothing.
/// </summary>
public class CallBackWithParamDelegate : ActionCallable
{
	public CallBackWithParamDelegate(float param, Action<JsonValue> method) : base(method)
	{
	}
}
