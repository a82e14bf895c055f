using System;

/// <summary>
/// Receives the result of a network call on the main thread.
/// </summary>
public interface NetCallableHandler
{
	void SuccessCallback(NetResponse response);

	/// <summary>
	/// The call could not connect or timed out.
	/// </summary>
	void FailCallback();
}
