using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

/// <summary>
/// Runs network calls off the main thread and hands each result to its handler on the main
/// thread, from a per-frame pump that Init creates.
/// </summary>
public class ExecutionManager
{
	private static ExecutionManager instance_;

	private List<Job> tasks_ = new List<Job>();
	private Pump pump_;
	private int frame_;

	public static ExecutionManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new ExecutionManager();
		return instance_;
	}

	/// <summary>
	/// Creates the pump object, kept across levels, unless it is already running.
	/// </summary>
	public virtual void Init()
	{
		if (pump_ != null)
			return;
		GameObject go = new GameObject();
		go.name = "ExecutionManager";
		UnityEngine.Object.DontDestroyOnLoad(go);
		pump_ = go.AddComponent<Pump>();
	}

	public virtual void SubmitAndManage(NetCallable callable, NetCallableHandler handler)
	{
		Job job = new Job();
		job.work_ = Task.Run(() => callable.Call());
		job.handler_ = handler;
		job.frame_ = frame_;
		tasks_.Add(job);
	}

	/// <summary>
	/// True until the handler of every submitted call has been called.
	/// </summary>
	public virtual bool HasTask()
	{
		return tasks_.Count > 0;
	}

	/// <summary>
	/// Pending calls still finish, but their handlers never run.
	/// </summary>
	public virtual void ClearAllTasks()
	{
		tasks_.Clear();
	}

	/// <summary>
	/// Drops the pending calls and stops the pump until the next Init.
	/// </summary>
	public virtual void Clear()
	{
		tasks_.Clear();
		if (pump_ != null)
			UnityEngine.Object.Destroy(pump_.gameObject);
		pump_ = null;
	}

	/// <summary>
	/// A finished call is removed before its handler runs, and is handed over no earlier than the
	/// frame after its submission.
	/// </summary>
	private void Deliver()
	{
		int frame = frame_++;
		Job job;
		while ((job = tasks_.Find(t => t.frame_ < frame && t.work_.IsCompleted)) != null) {
			tasks_.Remove(job);
			if (job.work_.IsCompletedSuccessfully)
				job.handler_.SuccessCallback(job.work_.Result);
			else
				job.handler_.FailCallback();
		}
	}

	private class Job
	{
		public Task<NetResponse> work_;
		public NetCallableHandler handler_;
		public int frame_;
	}

	private class Pump : MonoBehaviour
	{
		public virtual void Update()
		{
			GetInstance().Deliver();
		}
	}
}
