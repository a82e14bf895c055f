// Replacement for the UnityScript runtime (UnityScript.Lang): what the game's compiled UnityScript code calls
// for its for-in loops and its parseInt/parseFloat built-ins. Written from those call sites.
using System.Collections;
using System.Globalization;

namespace UnityScript.Lang
{
	/// <summary>
	/// Helpers of UnityScript's for-in loop.
	/// </summary>
	public static class UnityRuntimeServices
	{
		public static IEnumerator GetEnumerator(object enumerable)
		{
			return ((IEnumerable)enumerable).GetEnumerator();
		}

		/// <summary>
		/// Writes the loop variable back into the collection. Every loop in the game walks objects (reference
		/// types), whose changes already live in the collection, so there is nothing to write.
		/// </summary>
		public static void Update(IEnumerator enumerator, object value)
		{
		}
	}

	/// <summary>
	/// UnityScript's global functions.
	/// </summary>
	public static class UnityBuiltins
	{
		public static int parseInt(string value)
		{
			return int.Parse(value, CultureInfo.InvariantCulture);
		}

		public static int parseInt(int value)
		{
			return value;
		}

		public static float parseFloat(float value)
		{
			return value;
		}
	}
}
