using System;
using Boo.Lang;

/// <summary>
/// A parameterless method as a callable; any arguments are ignored.
/// </summary>
public class VoidDelegate : ICallable
{
	readonly Action method_;

	public VoidDelegate(Action method)
	{
		method_ = method;
	}

	public object Call(object[] args)
	{
		method_();
		return null;
	}
}
