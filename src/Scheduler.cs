using System;

/// <summary>
/// Frame-polled timer for GameManager: IsReady adds each frame's time and reports true once a span
/// has passed. One-shot users also set a callback and run it when ready.
/// </summary>
[System.Serializable]
public class Scheduler
{
	float spanTime_;
	float elapsed_;
	Action callback_;

	public Scheduler()
	{
	}

	public virtual void SetSpanTime(int seconds)
	{
		spanTime_ = seconds;
	}

	/// <summary>
	/// True at most once per call; time past the span counts toward the next span.
	/// </summary>
	public virtual bool IsReady(float deltaTime)
	{
		elapsed_ += deltaTime;
		if (elapsed_ < spanTime_)
			return false;
		elapsed_ -= spanTime_;
		return true;
	}

	public virtual void SetCallback(Action callback)
	{
		callback_ = callback;
	}

	public virtual void RunCallback()
	{
		if (callback_ != null)
			callback_();
	}
}
