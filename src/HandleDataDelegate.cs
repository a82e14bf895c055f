using System;

/// <summary>
/// A sailor row's select handler as a callable: the row (prison or crew list) passes itself as the
/// first argument.
/// </summary>
public class HandleDataDelegate : ActionCallable<object>
{
	public HandleDataDelegate(Action<PrisonListItemController> method)
		: base(delegate(object item) { method(item as PrisonListItemController); })
	{
	}

	public HandleDataDelegate(Action<SailorListItemController> method)
		: base(delegate(object item) { method(item as SailorListItemController); })
	{
	}
}
