/*
 * Wraps an Action<T> as ICallable, casting the first argument to T.
 */
using System;
using Boo.Lang;

public class CallableAction<T> : ICallable {
	private Action<T> action_;

	public CallableAction(Action<T> action) {
		action_ = action;
	}

	public object Call(object[] args) {
		action_((T)args[0]);
		return null;
	}
}
