/*
 * Adapts a lambda over an object array to Boo's ICallable for callback APIs.
 */
using System;

public sealed class CallableFunc : Boo.Lang.ICallable {
	private readonly Func<object[], object> body_;

	public CallableFunc(Func<object[], object> body) {
		body_ = body;
	}

	public object Call(object[] args) {
		return body_(args);
	}
}
