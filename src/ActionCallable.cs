/*
 * Wraps plain delegates as ICallable so they can be passed to network commands and tween code.
 * Call unpacks the argument array, invokes whichever delegate was supplied and always returns
 * null.
 */
using System;
using Boo.Lang;

public class ActionCallable : ICallable
{
    readonly Action action_;
    readonly Action<JsonValue> jsonAction_;

    public ActionCallable(Action action)
    {
        action_ = action;
    }

    public ActionCallable(Action<JsonValue> jsonAction)
    {
        jsonAction_ = jsonAction;
    }

    public object Call(object[] args)
    {
        if (jsonAction_ != null) {
            // A null or empty array, or a first element that is not a JsonValue, reaches the
            // action as null instead of throwing.
            JsonValue json = (args != null && args.Length > 0) ? args[0] as JsonValue : null;
            jsonAction_(json);
        }
        else if (action_ != null)
            action_();
        return null;
    }
}

public class ActionCallable<T> : ICallable
{
    private readonly Action<T> action_;

    public ActionCallable(Action<T> action)
    {
        this.action_ = action;
    }

    public object Call(object[] args)
    {
        if (this.action_ != null)
        {
            // A null or empty array gives default(T); a first element of another type makes the
            // cast throw.
            T arg = (args != null && args.Length > 0) ? (T)args[0] : default(T);
            this.action_(arg);
        }
        return null;
    }
}
