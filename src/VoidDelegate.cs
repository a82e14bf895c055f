using System;

/// <summary>
/// A parameterless method as a callable; any arguments are ignored.
/// </summary>
public class VoidDelegate : ActionCallable
{
	public VoidDelegate(Action method) : base(method)
	{
	}
}
