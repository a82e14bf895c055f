/*
 * Adapts an Action<T> to Boo ICallable; Call casts args[0] to T, passes it on and returns null.
 */
using System;

public class CallableMethod<T> : Boo.Lang.ICallable {
	private Action<T> method_;

	public CallableMethod(Action<T> method) {
		method_ = method;
	}

	public object Call(object[] args) {
		method_((T)args[0]);
		return null;
	}
}
