/*
 * Loads reward tasks from the GameConfigRewardTask JSON config and sets each one to unstarted,
 * started, finish or end state from the player's data in PlayerInfo. Init must run first: it fills
 * the task lists and registers one check function per progress-based type. ProcessAllTask
 * re-evaluates every listed task and then copies daily-task states into PlayerInfo. The level and
 * transcript types can be re-checked alone, and the newbie, sign-in and total sign-in groups have
 * their own process methods and show-reward flags.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[System.Serializable]
public class TaskManager : RootManager {

	private static string CONFIG_FILE = "GameConfigRewardTask";
	private static string CONFIG_JSON_ROOT = "root";
	[NonSerializedAttribute]
	private static TaskManager instance_ = null;
	/// <summary>
	/// Holds only non-special tasks; taskCategoryMap_ holds every loaded task grouped by type, in
	/// config order.
	/// </summary>
	private List<TaskInfo> taskList_ = new List<TaskInfo>();
	private Dictionary<TaskType, List<TaskInfo>> taskCategoryMap_ = new Dictionary<TaskType, List<TaskInfo>>();
	private bool isShowReward_ = false;
	private bool isShowNewbieReward_ = false;
	private bool isShowSignInReward_ = false;
    private bool isShowTotalSignInReward_ = false;
	/// <summary>
	/// Check functions keyed by the integer TaskType; each returns true when the goal is met and
	/// may set the displayed progress and isShowReward_.
	/// </summary>
	private Dictionary<int, System.Func<TaskInfo, bool>> taskProcesser_ = new Dictionary<int, System.Func<TaskInfo, bool>>();
	/// <summary>
	/// Per-pass cache of derived values (highest cabin level, highest skill score, star total),
	/// cleared by ProcessAllTask so each full pass recomputes them.
	/// </summary>
	private Dictionary<TaskType, int> taskConditions_ = new Dictionary<TaskType, int>();
    private TaskInfo ppTask_;
	public static TaskManager GetInstance()
	{
		if(instance_ == null)
			instance_ = new TaskManager();
		return instance_;
	}
	
    /// <summary>
    /// Leaves taskConditions_, ppTask_ and the flags as they are; Init registers checks with
    /// Dictionary.Add, which throws on a duplicate key, so a second Init needs this first.
    /// </summary>
    public virtual void Clear()
    {
        taskList_.Clear();
        taskCategoryMap_.Clear();
        taskProcesser_.Clear();
    }

	public override void Init()
	{
		JsonValue root = HTUtility.LoadJsonConfig(CONFIG_FILE);
		JsonValue data = root.Get(CONFIG_JSON_ROOT);
		for(int i=0; i<data.GetLength(); ++i)
		{
			TaskInfo task = new TaskInfo();
			task.Init(data.Get(i));
			AddTask(task);
		}

		// Level and Level10 share one check against the player's level.
		taskProcesser_.Add((int)TaskType.Level, LevelTaskProcesser);
		taskProcesser_.Add((int)TaskType.Level10, LevelTaskProcesser);
		taskProcesser_.Add((int)TaskType.Transcript, TranscriptTaskProcesser);
		taskProcesser_.Add((int)TaskType.CabinCount, CabinCountTaskProcesser);
		taskProcesser_.Add((int)TaskType.CabinLevel, CabinLevelTaskProcesser);
		taskProcesser_.Add((int)TaskType.ArenaWinCount, ArenaWinCountTaskProcesser);
		taskProcesser_.Add((int)TaskType.SkillLevel, SkillLevelTaskProcesser);
		taskProcesser_.Add((int)TaskType.SailorCount, SailorCountTaskProcesser);
		taskProcesser_.Add((int)TaskType.SailorAllStar, SailorAllStarTaskProcesser);
        taskProcesser_.Add((int)TaskType.NobilityLevel, NobilityLevelTaskProcesser);
		isShowReward_ = false;
		isShowNewbieReward_ = false;
		isShowSignInReward_ = false;
        isShowTotalSignInReward_ = false;
	}

	/**
	 * 加入任务分类表
	 */
	private void AddTask(TaskInfo task)
	{
		//特殊任务不需要显示在列表中
		if(!task.IsSpecialTask())
			taskList_.Add(task);
		// Special tasks are also grouped here; a type's list is created with its first task.
		List<TaskInfo> taskList = null;
		if(!taskCategoryMap_.TryGetValue(task.GetTaskType(), out taskList))
		{
			taskList = new List<TaskInfo>();
			taskCategoryMap_.Add(task.GetTaskType(), taskList);
		}
		taskList.Add(task);
	}

	private void ResetTasks()
	{
		foreach(TaskInfo task in taskList_)
		{
			task.SetUnStartState();
		}
	}

    public virtual void LoginPostInit()
    {
        ProcessAllTask();
    }
    
    public virtual TaskInfo GetPpTask()
    {
        return ppTask_;
    }

    /// <summary>
    /// Copies the end state of daily tasks into PlayerInfo flags. VIP and nobility tasks count only
    /// when their target equals the player's current tier. ppTask_ becomes the last daily
    /// physical-power task in list order.
    /// </summary>
    public virtual void DetectAssistant()
    {
        foreach(TaskInfo task in taskList_)
        {
            if(!task.IsDailyTask())
                continue;
            if(task.IsDailyMoneyTask())
            {
                PlayerInfo.GetInstance().SetGetDailyMoneyTask(task.IsEnd());
            }
            if(task.IsDailyVipMoneyTask() && task.GetTargetValue() == PlayerInfo.GetInstance().GetVipLevel())
            {
                PlayerInfo.GetInstance().SetGetVipDailyMoneyTask(task.IsEnd());
            }
            if(task.IsDailyArenaCountTask())
            {
                PlayerInfo.GetInstance().SetGetArenaTodayTask(task.IsEnd());
            }
            if(task.IsDailyPhysicalPowerTask())
            {
                ppTask_ = task;
                PlayerInfo.GetInstance().SetGetDailyPpTask(task.IsEnd());
            }
            if(task.IsDailyNobilityTask() && task.GetTargetValue() == PlayerInfo.GetInstance().GetNobilityLevel())
            {
                PlayerInfo.GetInstance().SetGetDailyNobilityTask(task.IsEnd());
            }
            if(task.IsDailyNobilityPpTask() && task.GetTargetValue() == PlayerInfo.GetInstance().GetNobilityLevel())
            {
                PlayerInfo.GetInstance().SetGetDailyNobilityPpTask(task.IsEnd());
            }
        }
    }
	
	/**
	 * 判断所有任务显示情况
	 */
	public virtual void ProcessAllTask()
	{
		this.isShowReward_ = false;

		// Tasks start unstarted, so one whose pre-task is unfinished stays that way below; the
		// cleared cache makes the checks use current data.
		ResetTasks();
		this.taskConditions_.Clear();
		List<int> finishTasks = PlayerInfo.GetInstance().GetFinishedTasks();
		foreach(TaskInfo task in taskList_)
		{
			//邀请任务比较特殊
			if(task.IsInvideTask())
			{
				task.SetEndState();
			}
			else if(task.IsDailyTask())
			{
				// A met daily goal gives finish state. An unmet arena-count task stays started
				// while its type is absent from HasDailyTaskType. Any other unmet daily task ends.
				if(DailyTaskProcesser(task))
				{
					task.SetFinishState();
					this.isShowReward_ = true;
				}
				else if(task.IsDailyArenaCountTask() && !PlayerInfo.GetInstance().HasDailyTaskType((int)task.GetTaskType()))
				{
					//竞技场次数任务需要一直显示
					task.SetStartState();
				}
				else
				{
					task.SetEndState();
				}
			}
			else
			{
				if(finishTasks.Contains(task.GetID()))
				{
					task.SetEndState();
				}
				else
				{
					Func<TaskInfo, bool> processer = null;
					if(this.taskProcesser_.TryGetValue((int)task.GetTaskType(), out processer))
					{
						// The check runs only with no pre-task or a finished one; a met goal skips
						// the start logic below, and unregistered types never reach finish state
						// here.
						if(!task.HasPreTask() || finishTasks.Contains(task.GetPreTaskId()))
							if(processer(task))
							{
								task.SetFinishState();
								continue;
							}
					}
					if(!task.HasPreTask())
						task.SetStartState();
					else
					{
						if(finishTasks.Contains(task.GetPreTaskId()))
							task.SetStartState();
					}
				}
			}
		}
		// Runs last because it reads the end states set above.
		this.DetectAssistant();
	}
	
	public virtual void ProcessLevelTask()
	{
		ProcessHandler(TaskType.Level);
	}
	
	public virtual void ProcessTranscriptTask()
	{
		ProcessHandler(TaskType.Transcript);
	}
	
	/// <summary>
	/// Returns null when no task of that type was loaded; the newbie and sign-in methods iterate
	/// the result directly, so those types must exist in the config.
	/// </summary>
	public virtual List<TaskInfo> GetTasksByType(TaskType type)
	{
		List<TaskInfo> tasks = null;
		taskCategoryMap_.TryGetValue(type, out tasks);
		return tasks;
	}
		
	/// <summary>
	/// Re-checks one type: tasks in end or finish state are skipped, and the indexer throws for an
	/// unregistered type. It neither clears taskConditions_ nor resets isShowReward_, and it covers
	/// special tasks too.
	/// </summary>
	private void ProcessHandler(TaskType type)
	{
		List<int> finishTasks = PlayerInfo.GetInstance().GetFinishedTasks();
		List<TaskInfo> tasks = null;
		if(taskCategoryMap_.TryGetValue(type, out tasks))
		{
			System.Func<TaskInfo, bool> processer = taskProcesser_[(int)type];
			foreach(TaskInfo task in tasks)
			{
				if(task.IsEnd() || task.IsFinish())
					continue;

				if(!task.HasPreTask() || finishTasks.Contains(task.GetPreTaskId()))
				{
					if(processer(task))
					{
						task.SetFinishState();
						continue;
					}
				}

				// An unmet task moves to started only when it has a finished pre-task; one without
				// a pre-task keeps its state.
				if(task.HasPreTask() && finishTasks.Contains(task.GetPreTaskId()))
				{
					task.SetStartState();
				}
			}
		}
	}
	
	/// <summary>
	/// Example: with target 10 and level 7, progress shows 7 and the method returns false; at level
	/// 12 it shows 10 and returns true.
	/// </summary>
	private bool LevelTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetLevel())
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(PlayerInfo.GetInstance().GetLevel(), task);
			return false;
		}
	}
	
	/// <summary>
	/// Strict comparison with no progress set: target 105 needs a chapter ID of 106, not 105.
	/// </summary>
	private bool TranscriptTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() < PlayerInfo.GetInstance().GetChapterId())
		{
			this.isShowReward_ = true;
			return true;
		}
		else
		{
			return false;
		}
	}

	/// <summary>
	/// Nobility, nobility physical-power and VIP tasks for another tier never count. The arena task
	/// needs today's count at its target with its type absent from HasDailyTaskType. Other daily
	/// tasks count whenever HasDailyTaskType is false.
	/// </summary>
	private bool DailyTaskProcesser(TaskInfo task)
	{
		if(task.IsDailyNobilityTask() && task.GetTargetValue() != PlayerInfo.GetInstance().GetNobilityLevel())
			return false;
		else if(task.IsDailyNobilityPpTask() && task.GetTargetValue() != PlayerInfo.GetInstance().GetNobilityLevel())
			return false;
		else if(task.IsDailyVipMoneyTask() && task.GetTargetValue() != PlayerInfo.GetInstance().GetVipLevel())
			return false;
		else if(task.IsDailyArenaCountTask())
		{
			if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetArenaTodayNum() && !PlayerInfo.GetInstance().HasDailyTaskType((int)task.GetTaskType()))
			{
				EndTaskProgress(task);
				return true;
			}
			else
			{
				StartTaskProgress(PlayerInfo.GetInstance().GetArenaTodayNum(), task);
				return false;
			}
		}
		else
			return !PlayerInfo.GetInstance().HasDailyTaskType((int)task.GetTaskType());
	}

	private bool CabinCountTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetCurShip().GetActiveCabinNumber())
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(PlayerInfo.GetInstance().GetCurShip().GetActiveCabinNumber(), task);
			return false;
		}
	}
	
	private bool CabinLevelTaskProcesser(TaskInfo task)
	{
		int maxLevel = 0;

		// Highest level among non-living cabins, or 0 if there are none, computed once per pass.
		if(!this.taskConditions_.TryGetValue(TaskType.CabinLevel, out maxLevel))
		{
			maxLevel = 0;
			foreach(CabinInfo cabin in PlayerInfo.GetInstance().GetCurShip().GetCabins())
			{
				if(cabin.IsLivingCabin())
					continue;
				maxLevel = Mathf.Max(maxLevel, cabin.GetLevel());
			}
			this.taskConditions_.Add(TaskType.CabinLevel, maxLevel);
		}

		if(task.GetTargetValue() <= maxLevel)
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(maxLevel, task);
			return false;
		}
	}
	
	private bool ArenaWinCountTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetArenaWinNum())
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(PlayerInfo.GetInstance().GetArenaWinNum(), task);
			return false;
		}
	}

	private bool SkillLevelTaskProcesser(TaskInfo task)
	{
		int max = 0;

		// All SkillManager skills score 0, owned ones 1, and sailor values add only to owned
		// skills, capped at 10. For example, a value of 4 gives 5 and 12 gives 10. The highest
		// score is cached.
		if(!this.taskConditions_.TryGetValue(TaskType.SkillLevel, out max))
		{
			max = 0;
			Dictionary<int, int> skills = new Dictionary<int, int>();
			foreach(int i in SkillManager.GetInstance().GetSkillIds())
			{
				skills.Add(i, 0);
			}
			foreach(int i in PlayerInfo.GetInstance().GetSkills())
			{
				if(skills.ContainsKey(i))
				{
					skills[i] = 1;
				}
			}
			Dictionary<int, int> sailorSkills = PlayerInfo.GetInstance().GetCurShip().GetAllSailorSkills();
			foreach(KeyValuePair<int, int> pair in sailorSkills)
			{
				if(skills.ContainsKey(pair.Key))
				{
					int sub = skills[pair.Key];
					if(sub > 0)
					{
						//水手技能最大10级
						sub = Mathf.Min(sub + pair.Value, 10);
						skills[pair.Key] = sub;
					}
				}
			}
			foreach(int i in skills.Values)
			{
				max = Mathf.Max(i, max);
			}

			this.taskConditions_.Add(TaskType.SkillLevel, max);
		}

		if(task.GetTargetValue() <= max)
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(max, task);
			return false;
		}
	}
	
	private bool SailorCountTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetCurShip().GetSailorCount())
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(PlayerInfo.GetInstance().GetCurShip().GetSailorCount(), task);
			return false;
		}
	}
	
	private bool SailorAllStarTaskProcesser(TaskInfo task)
	{
		int sum = 0;
		// Star total over all sailors of the current ship, 0 with none, cached per pass.
		if(!this.taskConditions_.TryGetValue(TaskType.SailorAllStar, out sum))
		{
			sum = 0;
			foreach(SailorInfo sailor in PlayerInfo.GetInstance().GetCurShip().GetSailors())
			{
				sum += sailor.GetStar();
			}
			this.taskConditions_.Add(TaskType.SailorAllStar, sum);
		}

		if(task.GetTargetValue() <= sum)
		{
			this.isShowReward_ = true;
			EndTaskProgress(task);
			return true;
		}
		else
		{
			StartTaskProgress(sum, task);
			return false;
		}
	}
	
	//贵族等级
	private bool NobilityLevelTaskProcesser(TaskInfo task)
	{
		if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetNobilityLevel())
		{
			this.isShowReward_ = true;
			return true;
		}
		else
		{
			return false;
		}
	}
	
	private void StartTaskProgress(int val, TaskInfo task)
	{
		task.SetDisplayProgress(true);
		task.SetCurrentValue(val);
	}
	
	/// <summary>
	/// Shows the target itself, so overshooting never displays past it: level 15 against target 10
	/// shows 10.
	/// </summary>
	private void EndTaskProgress(TaskInfo task)
	{
		task.SetDisplayProgress(true);
		task.SetCurrentValue(task.GetTargetValue());
	}


	/// <summary>
	/// Started or finish-state listed tasks, in config order.
	/// </summary>
	public virtual List<TaskInfo> GetCurrentTasks()
	{
		List<TaskInfo> tasks = new List<TaskInfo>();
		
		foreach(TaskInfo task in taskList_)
		{
			if(task.IsStart() || task.IsFinish())
			{
				tasks.Add(task);
			}
		}
		return tasks;
	}

	/// <summary>
	/// Sets the flag from current states alone: true if any listed task is in finish state.
	/// </summary>
	public virtual void CheckRewards()
	{
		foreach(TaskInfo task in taskList_)
		{
			if(task.IsFinish())
			{
				this.isShowReward_ = true;
				return;
			}
		}
		this.isShowReward_ = false;
	}
	
	public virtual bool IsShowReward()
	{
		return this.isShowReward_;
	}

	public virtual bool IsShowNewbieReward()
	{
		return this.isShowNewbieReward_;
	}

	public virtual bool IsShowSignInReward()
	{
		return this.isShowSignInReward_;
	}

    public virtual bool IsShowTotalSignInReward()
    {
        return this.isShowTotalSignInReward_;
    }

	public virtual bool HasNewbieReward()
	{
		bool hasReward = false;
		List<TaskInfo> tasks = GetTasksByType(TaskType.NewbieLoginReward);
		foreach(TaskInfo task in tasks)
		{
			if(!PlayerInfo.GetInstance().HasFinishedTask(task.GetID()))
			{
				hasReward = true;
				break;
			}
		}
		return hasReward;
	}

	/**
	 * 新手登陆活动奖励
	 */
	public virtual void ProcessNewbieRewardTasks()
	{
		this.isShowNewbieReward_ = false;
		List<TaskInfo> tasks = GetTasksByType(TaskType.NewbieLoginReward);

		foreach(TaskInfo task in tasks)
		{
			if(PlayerInfo.GetInstance().HasFinishedTask(task.GetID()))
				task.SetEndState();
			else
			{
				// Example: target 3 with 5 logins gives finish state; with 2 logins the task is
				// started.
				if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetTotalLoginCount())
				{
					this.isShowNewbieReward_ = true;
					task.SetFinishState();
				}
				else
				{
					task.SetStartState();
				}
			}

		}
	}

    /*
     * 累计签到奖励
     */
    public virtual void ProcessTotalSignInRewardTasks()
    {
        this.isShowTotalSignInReward_ = false;
        List<TaskInfo> tasks = GetTasksByType(TaskType.TotalSignInReward);

        foreach(TaskInfo task in tasks)
        {
            if(PlayerInfo.GetInstance().HasFinishedTask(task.GetID()))
                task.SetEndState();
            else
            {
                // Same rule as the newbie rewards, against the total sign-in count.
                if(task.GetTargetValue() <= PlayerInfo.GetInstance().GetTotalSignInCount())
                {
                    this.isShowTotalSignInReward_ = true;
                    task.SetFinishState();
                }
                else
                {
                    task.SetStartState();
                }
            }
        }
    }

	/**
	 * 每日签到
	 */
	public virtual void ProcessDailySignInTasks()
	{
		this.isShowSignInReward_ = false;
		int curSignPoint = 0;
		List<TaskInfo> tasks = GetTasksByType(TaskType.DailySignIn);

		// The current slot is the continuous sign-in count clamped to the last index. With 7
		// tasks, a count of 3 ends slots 0–2, makes 3 current and starts 4–6; a count of 10 makes
		// slot 6 current.
		if(PlayerInfo.GetInstance().GetContinuitySignInCount() >= tasks.Count)
			curSignPoint = tasks.Count - 1;
		else
			curSignPoint = PlayerInfo.GetInstance().GetContinuitySignInCount();
		for(int i = 0; i < tasks.Count; ++i)
		{
			if(i < curSignPoint)
				tasks[i].SetEndState();
			else if(i == curSignPoint)
			{
				// The current slot stays started when HasDailyTaskType reports this type,
				// otherwise it gets finish state.
				if(PlayerInfo.GetInstance().HasDailyTaskType(100004))
				{
					tasks[i].SetStartState();
				}
				else
				{
					this.isShowSignInReward_ = true;
					tasks[i].SetFinishState();
				}
			}
			else
				tasks[i].SetStartState();
		}
	}
	
	/// <summary>
	/// Runs one pair of navigator commands while a newbie reward is unclaimed, the other pair
	/// otherwise.
	/// </summary>
	public virtual void ShowNewbieIcon()
	{
		if(this.HasNewbieReward())
		{
			NavigatorManager.GetInstance().RunCommand(305);
			NavigatorManager.GetInstance().RunCommand(308);
		}
		else
		{
			NavigatorManager.GetInstance().RunCommand(306);
			NavigatorManager.GetInstance().RunCommand(307);
		}
	}
}
