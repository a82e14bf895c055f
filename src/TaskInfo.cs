/*
 * Holds one task's configuration and progress, loaded from a JSON record by Init, and turns it
 * into the text and values the task list shows. The type field drives most behaviour: category
 * predicates, how title, content and reward text are formatted, and the sort order in CompareTo.
 * State moves through four values by explicit setter calls. Nothing here enforces their order.
 * Progress display and current value are set separately from Init.
 */
using System;

[Serializable]
public class TaskInfo : IComparable
{
	[Serializable]
	public enum TaskState
	{
		UnStart,
		Start,
		Finish,
		End
	}

	/// <summary>
	/// Parsed from the JSON "taskId" key, or set later through SetID.
	/// </summary>
	int id_;
	TaskType taskType_;
	int targetValue_;
	/// <summary>
	/// Zero or negative means no prerequisite; see HasPreTask.
	/// </summary>
	int preTaskId_;
	RewardInfo reward_;
	/// <summary>
	/// Holds a localization key rather than display text; GetLocalTitle resolves it.
	/// </summary>
	string title_;
	/// <summary>
	/// Also a localization key, used as a format string by GetLocalContent.
	/// </summary>
	string targetContent_;
	int icon_;
	TaskState state_;
	/// <summary>
	/// Init does not touch this field or currentValue_, so both keep whatever they held before.
	/// </summary>
	bool isDisplayProgress_;
	int currentValue_;

	public TaskInfo()
	{

	}

	/// <summary>
	/// The reward is built from the same JSON record, so reward keys sit beside the task keys.
	/// Every call resets state to UnStart, whatever the task held before.
	/// </summary>
	public virtual void Init(JsonValue jsonData)
	{
		id_ = jsonData.Get("taskId").GetInt();
		taskType_ = (TaskType)jsonData.Get("type").GetInt();
		targetValue_ = jsonData.Get("targetValue").GetInt();
		preTaskId_ = jsonData.Get("preTaskId").GetInt();
		reward_ = new RewardInfo();
		reward_.InitWithConfig(jsonData);
		title_ = jsonData.Get("rewardTitle").GetString();
		targetContent_ = jsonData.Get("targetContent").GetString();
		icon_ = jsonData.Get("icon").GetInt();
		state_ = TaskState.UnStart;
	}
	
	/// <summary>
	/// Finished tasks sort first, then daily tasks, then the DailyMoney task. For example, a
	/// finished task compared with a started one gives -1, so it sorts ahead. Anything that is not
	/// a TaskInfo compares equal (0).
	/// </summary>
	public virtual int CompareTo(object other)
	{
		return other is TaskInfo ? ((((IsFinish() && !((TaskInfo)other).IsFinish())) ? -1 : (((!IsFinish() && ((TaskInfo)other).IsFinish())) ? 1 : (((IsDailyTask() && !((TaskInfo)other).IsDailyTask())) ? -1 : (((!IsDailyTask() && ((TaskInfo)other).IsDailyTask())) ? 1 : (((IsDailyMoneyTask() && !((TaskInfo)other).IsDailyMoneyTask())) ? -1 : (((!IsDailyMoneyTask() && ((TaskInfo)other).IsDailyMoneyTask())) ? 1 : 0))))))) : 0;
	}

	public virtual bool IsUnStart()
	{
		return state_ == TaskState.UnStart;
	}
	
	public virtual bool IsStart()
	{
		return state_ == TaskState.Start;
	}
	
	public virtual bool IsFinish()
	{
		return state_ == TaskState.Finish;
	}
	
	public virtual bool IsEnd()
	{
		return state_ == TaskState.End;
	}
	
	public virtual void SetUnStartState()
	{
		state_ = TaskState.UnStart;
	}
	
	public virtual void SetStartState()
	{
		state_ = TaskState.Start;
	}
	
	public virtual void SetFinishState()
	{
		state_ = TaskState.Finish;
	}
	
	public virtual void SetEndState()
	{
		state_ = TaskState.End;
	}
	
	/// <summary>
	/// UnStart and End produce an empty string, so only started and finished tasks show a state
	/// label.
	/// </summary>
	public virtual string GetStateText()
	{
		return IsStart() ? LanguageManager.GetInstance().GetText("task_state_start") : (IsFinish() ? LanguageManager.GetInstance().GetText("task_state_finish") : string.Empty);
	}
	
	public virtual bool IsInvideTask()
	{
		return taskType_ == TaskType.Invalid;
	}
	
	public virtual bool IsLevelTask()
	{
		return taskType_ == TaskType.Level;
	}
	
	public virtual bool IsTranscriptTask()
	{
		return taskType_ == TaskType.Transcript;
	}

	/// <summary>
	/// True when the type is any of the newbie login, total sign-in or daily sign-in types.
	/// </summary>
	public virtual bool IsSpecialTask()
	{
		bool result = IsNewbieLoginRewardTask();
		result = result ? true : IsTotalSignInRewardTask();
		result = result ? true : IsDailySignInTask();
		return result;
	}
	
	/// <summary>
	/// Covers seven daily types, including DailyCoin, which has no predicate of its own below. This
	/// grouping decides the second sort tier in CompareTo.
	/// </summary>
	public virtual bool IsDailyTask()
	{
		bool result = taskType_ == TaskType.DailyCoin;
		result = result ? true : taskType_ == TaskType.DailyMoney;
		result = result ? true : taskType_ == TaskType.DailyPhysicalPower;
		result = result ? true : taskType_ == TaskType.DailyNobility;
		result = result ? true : taskType_ == TaskType.DailyArenaCount;
		result = result ? true : taskType_ == TaskType.DailyVipMoney;
		result = result ? true : taskType_ == TaskType.DailyNobilityPp;
		return result;
	}
	
	public virtual bool IsDailyMoneyTask()
	{
		return taskType_ == TaskType.DailyMoney;
	}
	
	public virtual bool IsDailyArenaCountTask()
	{
		return taskType_ == TaskType.DailyArenaCount;
	}
	
	public virtual bool IsDailyNobilityTask()
	{
		return taskType_ == TaskType.DailyNobility;
	}
	
	public virtual bool IsDailyPhysicalPowerTask()
	{
		return taskType_ == TaskType.DailyPhysicalPower;
	}
	
	public virtual bool IsDailyVipMoneyTask()
	{
		return taskType_ == TaskType.DailyVipMoney;
	}
	
	public virtual bool IsDailyNobilityPpTask()
	{
		return taskType_ == TaskType.DailyNobilityPp;
	}
	
	public virtual bool IsRewardTokenLevelTask()
	{
		return taskType_ == TaskType.RewardTokenLevel;
	}

	public virtual bool IsNewbieLoginRewardTask()
	{
		return taskType_ == TaskType.NewbieLoginReward;
	}
	
	public virtual bool IsTotalSignInRewardTask()
	{
		return taskType_ == TaskType.TotalSignInReward;
	}
	
	public virtual bool IsDailySignInTask()
	{
		return taskType_ == TaskType.DailySignIn;
	}
	
	/// <summary>
	/// A prerequisite exists only for strictly positive ids.
	/// </summary>
	public virtual bool HasPreTask()
	{
		return preTaskId_ > 0;
	}
	
	public virtual void SetID(int val)
	{
		id_ = val;
	}
	
	public virtual int GetID()
	{
		return id_;
	}
	
	public virtual void SetTaskType(TaskType val)
	{
		taskType_ = val;
	}
	
	public virtual TaskType GetTaskType()
	{
		return taskType_;
	}
	
	public virtual void SetTargetValue(int val)
	{
		targetValue_ = val;
	}
	
	public virtual int GetTargetValue()
	{
		return targetValue_;
	}
	
	public virtual void SetPreTaskId(int val)
	{
		preTaskId_ = val;
	}
	
	public virtual int GetPreTaskId()
	{
		return preTaskId_;
	}
	
	public virtual void SetReward(RewardInfo val)
	{
		reward_ = val;
	}
	
	public virtual RewardInfo GetReward()
	{
		return reward_;
	}
	
	public virtual void SetTitle(string val)
	{
		title_ = val;
	}
	
	public virtual string GetTitle()
	{
		return title_;
	}
	
	/// <summary>
	/// For RewardTokenLevel the localized title takes the token sailor's local name as {0}. The
	/// trailing empty argument fills any {1} placeholder. Other types pass a single empty string,
	/// so {0} becomes empty.
	/// </summary>
	public virtual string GetLocalTitle()
	{
		string result = string.Empty;
		switch (taskType_)
		{
		case TaskType.RewardTokenLevel:
			result = string.Format(LanguageManager.GetInstance().GetText(title_), reward_.GetTokenSailor().GetLocalName(), string.Empty);
			break;
		default:
			result = string.Format(LanguageManager.GetInstance().GetText(title_), string.Empty);
			break;
		}
		return result;
	}
	
	/// <summary>
	/// RewardTokenLevel shows the sailor count, e.g. 3 gives "x3". DailyPhysicalPower shows
	/// nothing. DailyNobilityPp shows the reward's physical power. All other types fall back to
	/// GetRewardValue.
	/// </summary>
	public virtual string GetRewardText()
	{
		string result = string.Empty;
		switch (taskType_)
		{
		case TaskType.RewardTokenLevel:
			result = "x" + reward_.GetTokenSailorNum();
			break;
		case TaskType.DailyPhysicalPower:
			result = string.Empty;
			break;
		case TaskType.DailyNobilityPp:
			result = string.Empty + reward_.GetPhysicalPower();
			break;
		default:
			result = GetRewardValue().ToString();
			break;
		}
		return result;
	}
	
	/// <summary>
	/// targetValue_ plays different roles by type. For level, count and star types it is inserted
	/// as a number. For Transcript it is a chapter id resolved to that chapter's local name. For
	/// the nobility types it is a nobility id resolved to its local name. Types not listed get the
	/// localized text unformatted.
	/// </summary>
	public virtual string GetLocalContent()
	{
		string result = string.Empty;
		switch (taskType_)
		{
		case TaskType.Level:
		case TaskType.RewardTokenLevel:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.Transcript:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), TranscriptManager.GetInstance().GetChapter(targetValue_).GetLocalName());
			break;
		case TaskType.CabinCount:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.CabinLevel:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.ArenaWinCount:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.SkillLevel:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.SailorCount:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.SailorAllStar:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		case TaskType.NobilityLevel:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), NobilityManager.GetInstance().Get(targetValue_).GetLocalName());
			break;
		case TaskType.DailyNobility:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), NobilityManager.GetInstance().Get(targetValue_).GetLocalName());
			break;
		case TaskType.DailyNobilityPp:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), NobilityManager.GetInstance().Get(targetValue_).GetLocalName());
			break;
		case TaskType.DailyVipMoney:
			result = string.Format(LanguageManager.GetInstance().GetText(targetContent_), targetValue_);
			break;
		default:
			result = LanguageManager.GetInstance().GetText(targetContent_);
			break;
		}
		return result;
	}
	
	/// <summary>
	/// Returns the first positive amount, checked in the order coin, money, repute, exp, physical
	/// power. For example, coin 0, money 50 and exp 200 give 50. It returns 0 when none is
	/// positive.
	/// </summary>
	public virtual int GetRewardValue()
	{
		return reward_.GetCoin() > 0 ? reward_.GetCoin() : (reward_.GetMoney() > 0 ? reward_.GetMoney() : (reward_.GetRepute() > 0 ? reward_.GetRepute() : (reward_.GetExp() > 0 ? reward_.GetExp() : (reward_.GetPhysicalPower() > 0 ? reward_.GetPhysicalPower() : 0))));
	}
	
	public virtual void SetTargetContent(string val)
	{
		targetContent_ = val;
	}
	
	public virtual string GetTargetContent()
	{
		return targetContent_;
	}
	
	public virtual void SetIcon(int val)
	{
		icon_ = val;
	}
	
	public virtual int GetIcon()
	{
		return icon_;
	}
	
	/// <summary>
	/// For example, icon 7 gives the sprite name "task_icon_7".
	/// </summary>
	public virtual string GetIconName()
	{
		return "task_icon_" + icon_;
	}
	
	public virtual void SetDisplayProgress(bool val)
	{
		isDisplayProgress_ = val;
	}
	
	public virtual bool IsDisplayProgress()
	{
		return isDisplayProgress_;
	}
	
	public virtual void SetCurrentValue(int val)
	{
		currentValue_ = val;
	}
	
	public virtual int GetCurrentValue()
	{
		return currentValue_;
	}
}
