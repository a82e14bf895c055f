using System;
using Boo.Lang;

/// <summary>
/// A help row's select handler as a callable: the row passes itself as the first argument.
/// </summary>
public class OnHelpHandler : ICallable
{
	readonly Action<HelpItemController> method_;

	public OnHelpHandler(Action<HelpItemController> method)
	{
		method_ = method;
	}

	public object Call(object[] args)
	{
		method_((args != null && args.Length > 0) ? args[0] as HelpItemController : null);
		return null;
	}
}
