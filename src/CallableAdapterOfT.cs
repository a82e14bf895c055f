/*
 * Wraps a one-argument delegate as a Boo callable, casting the first argument and returning null.
 */
using System;

public class CallableAdapter<T> : Boo.Lang.ICallable
{
	private readonly Action<T> action_;

	public CallableAdapter(Action<T> action)
	{
		action_ = action;
	}

	public object Call(object[] args)
	{
		action_((T)args[0]);
		return null;
	}
}
