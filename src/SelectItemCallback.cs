using System;

/// <summary>
/// An armament row's select handler as a callable: the row passes itself as the first argument.
/// </summary>
public class SelectItemCallback : ActionCallable<ArmamentListItemController>
{
	public SelectItemCallback(Action<ArmamentListItemController> method) : base(method)
	{
	}
}
