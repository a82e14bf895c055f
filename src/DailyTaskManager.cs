/*
 * Singleton that keeps the table of daily task definitions and the player's current task progress.
 * Init fills the table from the GameConfigDailyTask config. Load and UpdateCount take server data
 * and end in ProcessTask, which corrects the state from progress and then sends navigator icon
 * commands if display is enabled. Load resolves the task id against the table, so Init must have
 * run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class DailyTaskManager : RootManager
{
	private const string CONFIG_ROOT = "root";
	private const string CONFIG_FILE = "GameConfigDailyTask";
	
	private static DailyTaskManager instance_;
	
	/// <summary>
	/// Task id, progress (dtv) and status as last sent by the server.
	/// </summary>
	private int dailyTaskId_;
	private int dailyTaskValue_;
	private DailyTaskState dailyTaskState_;
	private DailyTaskInfo currentTask_;
	
	private bool isDisplay_;
	private int addExp_;
	private Dictionary<int, DailyTaskInfo> data_;
	
	public static DailyTaskManager GetInstance()
	{
		if(instance_ == null) instance_ = new DailyTaskManager();
		return instance_;
	}
	
	public DailyTaskManager()
	{
		data_ = new Dictionary<int, DailyTaskInfo>();
	}
	
	public override void Init()
	{
		currentTask_ = null;
		JsonValue jsonData = HTUtility.LoadJsonConfig(CONFIG_FILE).Get(CONFIG_ROOT);
		for(int i = 0; i < jsonData.GetLength(); i++) {
			DailyTaskInfo dailyTaskInfo = new DailyTaskInfo();
			dailyTaskInfo.Init(jsonData.Get(i));
			// If an id repeats in the config, the later record replaces the earlier one.
			data_[dailyTaskInfo.GetID()] = dailyTaskInfo;
		}
	}
	
	public virtual void Clear()
	{
		data_.Clear();
	}
	
	//========
	//net actions
	//========
	
	public virtual void Load(JsonValue jsonData)
	{
		dailyTaskId_ = jsonData.Get("dailyTask").GetInt();
		dailyTaskValue_ = jsonData.Get("dtv").GetInt();
		dailyTaskState_ = (DailyTaskState)jsonData.Get("dailyTaskStatus").GetInt();
		addExp_ = jsonData.Get("lastAddExp").GetInt();
		// An id of zero or below, or one missing from the table, leaves no current task.
		if(dailyTaskId_ > 0) currentTask_ = Get(dailyTaskId_);
		else currentTask_ = null;
		ProcessTask();
	}

	public virtual DailyTaskInfo Get(int id)
	{
		DailyTaskInfo dailyTaskInfo = null;
		data_.TryGetValue(id, out dailyTaskInfo);
		return dailyTaskInfo;
	}
	
	
	public virtual void UpdateCount(JsonValue jsonData)
	{
		// Progress is replaced only when the reply carries dtv, but the state check runs either
		// way.
		if(!jsonData.Get("dtv").IsNull()) dailyTaskValue_ = jsonData.Get("dtv").GetInt();
		ProcessTask();
	}
	
	//========
	//manager process
	//========
	
	public virtual bool HasTask()
	{
		return currentTask_ != null;
	}
	
	public virtual DailyTaskInfo GetCurrentTask()
	{
		return currentTask_;
	}
	
	public virtual void EnableDisplay()
	{
		isDisplay_ = true;
		DisplayIcon();
	}
	
	public virtual void DisableDisplay()
	{
		isDisplay_ = false;
	}
	
	public virtual bool IsDisplay()
	{
		return isDisplay_;
	}
	
	public virtual void ProcessTask()
	{
		ProcessTaskState();
		DisplayIcon();
	}
	
	public virtual void ProcessTaskState()
	{
		if(!HasTask() || dailyTaskState_ == DailyTaskState.UnStart) return;
		// An UnStart task keeps its state. Otherwise the state follows progress and overrides the
		// server's status: with target 10, progress 10 or more gives Finish and progress 7 gives
		// Start.
		if(dailyTaskValue_ >= currentTask_.GetTargetValue()) dailyTaskState_ = DailyTaskState.Finish;
		else dailyTaskState_ = DailyTaskState.Start;
	}
	
	public virtual void DisplayIcon()
	{
		if(!IsDisplay()) return;
		// While tasks remain or one is held, the icon is enabled and a second command gives its
		// state; otherwise it is set to none.
		if(PlayerInfo.GetInstance().GetDailyTaskTimes() > 0 || HasTask()) {
			NavigatorManager.GetInstance().RunCommand((int)NavigatorCommandDefine.DAILY_TASK_ENABLE);
			DailyTaskState dailyTaskState = GetDailyTaskState();
			if(dailyTaskState == DailyTaskState.UnStart) NavigatorManager.GetInstance().RunCommand((int)NavigatorCommandDefine.DAILY_TASK_UNSTART);
			else if(dailyTaskState == DailyTaskState.Start) NavigatorManager.GetInstance().RunCommand((int)NavigatorCommandDefine.DAILY_TASK_START);
			else if(dailyTaskState == DailyTaskState.Finish) NavigatorManager.GetInstance().RunCommand((int)NavigatorCommandDefine.DAILY_TASK_FINISH);
		} else {
			NavigatorManager.GetInstance().RunCommand((int)NavigatorCommandDefine.DAILY_TASK_NONE);
		}
	}
	
	public virtual int GetDailyTaskValue() { return dailyTaskValue_; }
	public virtual DailyTaskState GetDailyTaskState() { return dailyTaskState_; }
	public virtual int GetAddExp() { return addExp_; }
}
