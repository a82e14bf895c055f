/*
 * Adapts an Action<JsonValue> to ICallable by passing it the first call argument cast to
 * JsonValue.
 */
using System;

using Boo.Lang;

public class JsonCallable : ICallable
{
	private readonly Action<JsonValue> action_;

	public JsonCallable(Action<JsonValue> action)
	{
		action_ = action;
	}

	public object Call(object[] args)
	{
		action_((JsonValue)args[0]);
		return null;
	}
}
