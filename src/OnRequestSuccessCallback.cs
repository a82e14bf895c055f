using System;

/// <summary>
/// A request's success handler as a callable: hands the reply (the first argument, null when
/// missing) to the method.
/// </summary>
public class OnRequestSuccessCallback : ActionCallable
{
	public OnRequestSuccessCallback(Action<JsonValue> method) : base(method)
	{
	}
}
