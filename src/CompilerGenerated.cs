using System;
using Boo.Lang;
using UnityEngine;

/// <summary>
/// The callable adapters the UnityScript compiler made for passing a method as a callback. Each
/// wraps a method and, when called, hands it the first argument cast to its parameter type (null
/// when missing or of another type).
/// </summary>
public static class CompilerGenerated
{
	/// <summary>callable(JsonValue)</summary>
	public sealed class jl : ICallable
	{
		readonly Action<JsonValue> method_;

		public jl(Action<JsonValue> method)
		{
			method_ = method;
		}

		public object Call(object[] args)
		{
			method_(FirstArg(args) as JsonValue);
			return null;
		}
	}

	/// <summary>callable()</summary>
	public sealed class jg : ICallable
	{
		readonly Action method_;

		public jg(Action method)
		{
			method_ = method;
		}

		public object Call(object[] args)
		{
			method_();
			return null;
		}
	}

	/// <summary>callable(BarSailorController)</summary>
	public sealed class kc : ICallable
	{
		readonly Action<BarSailorController> method_;

		public kc(Action<BarSailorController> method)
		{
			method_ = method;
		}

		public object Call(object[] args)
		{
			method_(FirstArg(args) as BarSailorController);
			return null;
		}
	}

	/// <summary>callable(SailorSmallListItemController)</summary>
	public sealed class kh : ICallable
	{
		readonly Action<SailorSmallListItemController> method_;

		public kh(Action<SailorSmallListItemController> method)
		{
			method_ = method;
		}

		public object Call(object[] args)
		{
			method_(FirstArg(args) as SailorSmallListItemController);
			return null;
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

	static object FirstArg(object[] args)
	{
		return (args != null && args.Length > 0) ? args[0] : null;
	}
}
