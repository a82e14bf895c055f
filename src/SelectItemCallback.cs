using System;
using Boo.Lang;

/// <summary>
/// An armament row's select handler as a callable: the row passes itself as the first argument.
/// </summary>
public class SelectItemCallback : ICallable
{
	readonly Action<ArmamentListItemController> method_;

	public SelectItemCallback(Action<ArmamentListItemController> method)
	{
		method_ = method;
	}

	public object Call(object[] args)
	{
		method_((args != null && args.Length > 0) ? args[0] as ArmamentListItemController : null);
		return null;
	}
}
