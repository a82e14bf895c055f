/*
 * Adapts an Action or Action<T> to Boo's ICallable so that the controllers can hand method
 * callbacks to UI and network helpers. Both Call methods return null and do nothing when built
 * with a null delegate.
 */
using System;
using Boo.Lang;

public sealed class ActionCallable : ICallable
{
    private readonly Action action_;

    public ActionCallable(Action action)
    {
        this.action_ = action;
    }

    public object Call(object[] args)
    {
        if (this.action_ != null)
        {
            this.action_();
        }
        return null;
    }
}

public sealed class ActionCallable<T> : ICallable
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
            // Only args[0] is used. Null or empty args give default(T), and an element of another
            // type makes the cast throw.
            T arg = (args != null && args.Length > 0) ? (T)args[0] : default(T);
            this.action_(arg);
        }
        return null;
    }
}
