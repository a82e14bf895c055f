/*
 * Wraps a plain Action or Action<T> so it can be passed where a Boo ICallable is expected; Call
 * runs it and always returns null.
 */
using System;

public class CallableAdapter : Boo.Lang.ICallable
{
	private readonly Action<object[]> action_;
	
	private CallableAdapter(Action<object[]> action)
	{
		action_ = action;
	}
	
	public static CallableAdapter Create(Action action)
	{
		return new CallableAdapter(args => action());
	}
	
	public static CallableAdapter Create<T>(Action<T> action)
	{
		// Only the first argument is used. Null or empty args give default(T), and an argument of
		// another type throws on the cast.
		return new CallableAdapter(args => action(args != null && args.Length > 0 ? (T)args[0] : default(T)));
	}
	
	public object Call(object[] args)
	{
		action_(args);
		return null;
	}
}
