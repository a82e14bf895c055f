using System;
using Boo.Lang;

/// <summary>
/// A sailor row's select handler as a callable: the row (prison or crew list) passes itself as the
/// first argument.
/// </summary>
public class HandleDataDelegate : ICallable
{
	readonly Action<object> method_;

	public HandleDataDelegate(Action<PrisonListItemController> method)
	{
		method_ = delegate(object item) { method(item as PrisonListItemController); };
	}

	public HandleDataDelegate(Action<SailorListItemController> method)
	{
		method_ = delegate(object item) { method(item as SailorListItemController); };
	}

	public object Call(object[] args)
	{
		method_((args != null && args.Length > 0) ? args[0] : null);
		return null;
	}
}
