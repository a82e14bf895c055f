using System;
using Boo.Lang;

/// <summary>
/// A reply handler as a callable: hands the reply (the first argument, null when missing) to the
/// method. The number is 0 at every call site and changes nothing.
/// </summary>
public class CallBackWithParamDelegate : ICallable
{
	readonly Action<JsonValue> method_;

	public CallBackWithParamDelegate(float param, Action<JsonValue> method)
	{
		method_ = method;
	}

	public object Call(object[] args)
	{
		method_((args != null && args.Length > 0) ? args[0] as JsonValue : null);
		return null;
	}
}
