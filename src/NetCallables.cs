/*
 * Adapters that let network commands invoke C# delegates through Boo's ICallable.Call.
 */
using Boo.Lang;

public class JsonCallable : ICallable
{
	System.Action<JsonValue>						action_;

	public JsonCallable (System.Action<JsonValue> action)
	{
		action_							= action;
	}

	public object Call (object[] args)
	{
		JsonValue json					= null;
		// A missing, empty or non-JsonValue first argument passes null to the action.
		if (args != null && args.Length > 0)
		{
			json						= args[0] as JsonValue;
		}

		action_(json);
		return null;
	}
}

public class ActionCallable : ICallable
{
	System.Action									action_;

	public ActionCallable (System.Action action)
	{
		action_							= action;
	}

	public object Call (object[] args)
	{
		action_();
		return null;
	}
}
