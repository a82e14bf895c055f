using System;
using Boo.Lang;

/// <summary>
/// A request's success handler as a callable: hands the reply (the first argument, null when
/// missing) to the method.
/// </summary>
public class OnRequestSuccessCallback : ICallable
{
	readonly Action<JsonValue> method_;

	public OnRequestSuccessCallback(Action<JsonValue> method)
	{
		method_ = method;
	}

	public object Call(object[] args)
	{
		method_((args != null && args.Length > 0) ? args[0] as JsonValue : null);
		return null;
	}
}
