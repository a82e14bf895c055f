using System;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
/// <summary>
/// Wraps a parameterless or an argument-taking Action so it can be passed wherever a Boo ICallable
/// is expected.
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
	
	public  object Call(object[] args)
	{
		action_(args);
		// Call always returns null, so callers cannot read a result from the wrapped action.
		return null;
	}
}
