using System;

/// <summary>
/// Watches a condition: each Update polls it and calls the change handler with the new value when
/// it differs from the last poll. The first Update always reports, so the handler starts in step
/// with the condition.
/// </summary>
[System.Serializable]
public class VarDetect
{
	Func<bool> detectFun_;
	Action<bool> changeFun_;
	bool state_;
	bool isPolled_;

	public VarDetect(Func<bool> detectFun, Action<bool> changeFun)
	{
		detectFun_ = detectFun;
		changeFun_ = changeFun;
	}

	public virtual void Update()
	{
		bool state = detectFun_();
		if (isPolled_ && state == state_)
			return;
		isPolled_ = true;
		state_ = state;
		changeFun_(state);
	}
}
