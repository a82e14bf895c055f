using System;
using UnityEngine;

/// <summary>
/// The callable adapters the UnityScript compiler made for passing a method as a callback. Each
/// wraps a method and, when called, hands it the first argument.
/// </summary>
public static class CompilerGenerated
{
	/// <summary>callable(JsonValue)</summary>
	public sealed class jl : ActionCallable
	{
		public jl(Action<JsonValue> method) : base(method)
		{
		}
	}

	/// <summary>callable()</summary>
	public sealed class jg : ActionCallable
	{
		public jg(Action method) : base(method)
		{
		}
	}

	/// <summary>callable(BarSailorController)</summary>
	public sealed class kc : ActionCallable<BarSailorController>
	{
		public kc(Action<BarSailorController> method) : base(method)
		{
		}
	}

	/// <summary>callable(SailorSmallListItemController)</summary>
	public sealed class kh : ActionCallable<SailorSmallListItemController>
	{
		public kh(Action<SailorSmallListItemController> method) : base(method)
		{
		}
	}

	/// <summary>
	/// Turns a callable() into a dialog button's DefaultFunc; the button's object is not passed on.
	/// </summary>
	public static class ju
	{
		public static DefaultFunc Adapt(jg callable)
		{
			return delegate(GameObject obj) { callable.Call(new object[0]); };
		}
	}
}
