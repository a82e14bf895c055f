/*
 * Wraps an Action, or an Action taking a JsonValue, as a Boo ICallable. The JsonValue gets
 * args[0], or null when args is null or empty.
 */
using System;

	public class CallableAction : Boo.Lang.ICallable
	{
		private readonly Action<object[]> action_;
		
		public CallableAction(Action action)
		{
			action_ = args => action();
		}
		
		public CallableAction(Action<JsonValue> action)
		{
			action_ = args => action((args != null && args.Length > 0) ? (JsonValue)args[0] : null);
		}
		
		public object Call(object[] args)
		{
			action_(args);
			return null;
		}
	}
