using System;

/// <summary>
/// A request's failure handler as a callable: hands the reply (the first argument, null when
/// missing) to the method.
/// </summary>
public class OnRequestFailCallback : ActionCallable
{
	public OnRequestFailCallback(Action<JsonValue> method) : base(method)
	{
	}
}
