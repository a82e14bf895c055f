/*
 * Adapts either a parameterless action or an action taking a JsonValue to ICallable; Call returns
 * null.
 */
using System;
using Boo.Lang;

public sealed class CallableAction : ICallable
{
    private readonly Action action_;
    private readonly Action<JsonValue> jsonAction_;

    public CallableAction(Action action)
    {
        action_ = action;
    }

    public CallableAction(Action<JsonValue> action)
    {
        jsonAction_ = action;
    }

    public object Call(object[] args)
    {
        // Each constructor sets only one field, so only that action runs. A missing or
        // non-JsonValue first argument reaches the JSON action as null.
        if (action_ != null)
            action_();
        else if (jsonAction_ != null)
            jsonAction_(args != null && args.Length > 0 ? args[0] as JsonValue : null);
        return null;
    }
}
