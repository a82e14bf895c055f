using System;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
/// <summary>
/// Wraps a parameterless, a JSON-taking or an argument-taking Action so it can be passed wherever a
/// Boo ICallable is expected.
/// </summary>
public  class CallableAdapter : Boo.Lang.ICallable 
{
	private  Action<object[]> action_;
	
	public  CallableAdapter(Action action)
	{
		this.action_=delegate(object[] args)
		{
			action();
		};
	}
	
	public  CallableAdapter(Action<object[]> action)
	{
		this.action_=action;
	}
	
	public  CallableAdapter(Action<JsonValue> action)
	{
		this.action_=delegate(object[] args)
		{
			// Only the first argument is used, and it must be a JsonValue.
			action((JsonValue)args[0]);
		};
	}
	
	public static CallableAdapter Create(Action action)
	{
		return new CallableAdapter(action);
	}
	
	public static CallableAdapter Create<T>(Action<T> action)
	{
		// Missing or empty args pass default(T) instead of throwing; a non-T first argument fails
		// the cast.
		return new CallableAdapter(delegate(object[] args)
		{
			action(args != null && args.Length > 0 ? (T)args[0] : default(T));
		});
	}
	
	public  object Call(object[] args)
	{
		action_(args);
		// Call always returns null, so callers cannot read a result from the wrapped action.
		return null;
	}
}
