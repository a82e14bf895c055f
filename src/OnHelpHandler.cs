using System;

/// <summary>
/// A help row's select handler as a callable: the row passes itself as the first argument.
/// </summary>
public class OnHelpHandler : ActionCallable<HelpItemController>
{
	public OnHelpHandler(Action<HelpItemController> method) : base(method)
	{
	}
}
