// Replacement for the Boo runtime (Boo.Lang, Boo.Lang.Runtime): the callable interface and the helpers that
// the game's compiled Boo/UnityScript code calls. Written from those call sites.
using System;
using System.Collections;

namespace Boo.Lang
{
	/// <summary>
	/// A function object: Boo callables and the game's adapters around C# delegates.
	/// </summary>
	public interface ICallable
	{
		object Call(object[] args);
	}
}

namespace Boo.Lang.Runtime
{
	/// <summary>
	/// Operators of untyped Boo code.
	/// </summary>
	public static class RuntimeServices
	{
		/// <summary>
		/// Boo's ==: null equals only null, numbers compare by value, anything else by Equals.
		/// </summary>
		public static bool EqualityOperator(object lhs, object rhs)
		{
			if (lhs == null || rhs == null) return lhs == rhs;
			if (IsNumber(lhs) && IsNumber(rhs)) return Convert.ToDouble(lhs) == Convert.ToDouble(rhs);
			return lhs.Equals(rhs);
		}

		/// <summary>
		/// Casts a value to toType: null stays null (a value type gets its default), numbers convert.
		/// </summary>
		public static object Coerce(object value, Type toType)
		{
			if (value == null) return toType.IsValueType ? Activator.CreateInstance(toType) : null;
			if (toType.IsInstanceOfType(value)) return value;
			return Convert.ChangeType(value, toType);
		}

		/// <summary>
		/// The + of a text and a number: both written one after the other.
		/// </summary>
		public static string op_Addition(object lhs, object rhs)
		{
			return string.Concat(lhs, rhs);
		}

		public static IEnumerator GetEnumerator(object enumerable)
		{
			return ((IEnumerable)enumerable).GetEnumerator();
		}

		public static bool ToBool(object value)
		{
			return value is bool b ? b : value != null;
		}

		private static bool IsNumber(object value)
		{
			return value is sbyte || value is byte || value is short || value is ushort || value is int || value is uint
				|| value is long || value is ulong || value is float || value is double || value is decimal;
		}
	}
}
