/*
 * Drives the daily task panel. Create instantiates the prefab, and Init fills the fixed labels and
 * then requests the task with command 2100. Each server reply is loaded into the shared
 * DailyTaskManager before RefreshUI reads it back, so the panel renders from the manager rather
 * than from the raw JSON. OnHunt is the single button handler: it picks accept (2101), give up
 * (2102) or claim reward (2103) from the manager's current state. The label that RefreshUI puts on
 * the button follows the same state. Reward slots are filled in order through currentIndex_, which
 * ResetRewardItems rewinds.
 */
using UnityEngine;

public class DailyTaskController : UIRootComponent 
{
	private const string GUI_PATH = "GUI/DailyTask/DailyTaskPanel";
	/// <summary>
	/// Renders as the title followed by progress over target, e.g. "Hunt[3/10]" for progress 3 and
	/// target 10.
	/// </summary>
	private const string TITLE_FORMAT = "{0}[{1}/{2}]";
	private const string LABEL_FORMAT = "{0}: ";
	/// <summary>
	/// Number of reward slots. RefreshUI may offer up to five currencies plus extra items, but
	/// AddRewardItem shows only the first two in the order they are added.
	/// </summary>
	private const int MAX_SIZE = 2;
	private const string LABEL_NAME = "Label";
	private const string ICON_NAME = "IconSprite";
	
	public Transform titleTrans;
	public Transform remainLabelTrans;
	public Transform taskTitleLabelTrans;
	public Transform taskTitleTrans;
	public Transform contentTrans;
	public UIDraggablePanel contentDragPanel;
	public Transform rewardLabelTrans;
	/// <summary>
	/// Slots are indexed by currentIndex_. The loops use MAX_SIZE rather than the array length, so
	/// the array set in the inspector needs at least MAX_SIZE entries.
	/// </summary>
	public GameObject[] rewardItemObjs = new GameObject[MAX_SIZE];
	public Transform buttonLabelTrans;
	
	/// <summary>
	/// Next free reward slot, set back to 0 by ResetRewardItems before each fill.
	/// </summary>
	private int currentIndex_;
	
	public static DailyTaskController Create()
	{
		GameObject go = (GameObject) Instantiate(Resources.Load(GUI_PATH));
		DailyTaskController root = (DailyTaskController) go.GetComponent(typeof(DailyTaskController));
		root.Init();
		return root;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_daily_task_title"), titleTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_task_goal")), taskTitleLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_task_reward"), rewardLabelTrans);
		// Button text stays blank until a loaded task lets RefreshUI choose the label for its
		// state.
		NGUIUtility.SetLabelText(string.Empty, buttonLabelTrans);
		RefreshRemainTimes();
		ResetRewardItems();
		// LoadTask is asynchronous, so the task-specific labels are filled only when its success
		// callback runs RefreshUI.
		LoadTask();
	}
	
	private void RefreshUI()
	{
		// With no current task nothing here is touched, so the panel keeps whatever it last
		// showed.
		if(DailyTaskManager.GetInstance().HasTask()) {
			DailyTaskInfo dailyTaskInfo = DailyTaskManager.GetInstance().GetCurrentTask();
			// title
			NGUIUtility.SetLabelText(string.Format(TITLE_FORMAT, dailyTaskInfo.GetTitle(), DailyTaskManager.GetInstance().GetDailyTaskValue(), dailyTaskInfo.GetTargetValue()), taskTitleTrans);
			// content
			NGUIUtility.SetLabelText(dailyTaskInfo.GetContent(), contentTrans);
			// Returns the draggable content to its start after the text changes.
			contentDragPanel.ResetPosition();
			// reward
			ResetRewardItems();
			RewardInfo reward = dailyTaskInfo.GetReward();
			// The order here decides which rewards survive the two-slot cap: coin 500, money 10
			// and repute 3 show coin and money, and repute is dropped.
			if(reward.GetCoin() > 0) AddRewardItem(KnapsackItem.Create(KnapsackType.Coin, reward.GetCoin()));
			if(reward.GetMoney() > 0) AddRewardItem(KnapsackItem.Create(KnapsackType.Money, reward.GetMoney()));
			if(reward.GetRepute() > 0) AddRewardItem(KnapsackItem.Create(KnapsackType.Repute, reward.GetRepute()));
			if(reward.GetPhysicalPower() > 0) AddRewardItem(KnapsackItem.Create(KnapsackType.PhysicalPower, reward.GetPhysicalPower()));
			// Experience comes from the manager's lastAddExp value, not from the task's
			// RewardInfo.
			if(DailyTaskManager.GetInstance().GetAddExp() > 0) AddRewardItem(KnapsackItem.Create(KnapsackType.Exp, DailyTaskManager.GetInstance().GetAddExp()));
			if(reward.HasExtraItems()) {
				foreach(KnapsackItem k in reward.GetItems()) {
					AddRewardItem(k);
				}
			}
			// button
			DailyTaskState state = DailyTaskManager.GetInstance().GetDailyTaskState();
			if(state == DailyTaskState.UnStart) {
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_accept_task"), buttonLabelTrans);
			} else if(state == DailyTaskState.Start) {
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_give_up_task"), buttonLabelTrans);
			} else if(state == DailyTaskState.Finish) {
				NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("arena_reward_btn"), buttonLabelTrans);
			}
		}
	}
	
	private void ResetRewardItems()
	{
		currentIndex_ = 0;
		for(int i = 0; i < MAX_SIZE; i++) {
			NGUITools.SetActive(rewardItemObjs[i], false);
		}
	}
	
	private void AddRewardItem(KnapsackItem k)
	{
		// Rewards beyond MAX_SIZE are ignored silently.
		if(currentIndex_ >= MAX_SIZE) return;
		NGUITools.SetActive(rewardItemObjs[currentIndex_], true);
		Transform labelTrans = rewardItemObjs[currentIndex_].transform.FindChild(LABEL_NAME);
		Transform spriteTrans = rewardItemObjs[currentIndex_].transform.FindChild(ICON_NAME);
		// Coin amounts go through CurrencyUtility.CutDownNum; every other type shows the plain
		// number.
		if(k.GetItemType() == KnapsackType.Coin) NGUIUtility.SetLabelText(CurrencyUtility.CutDownNum(k.GetNum()), labelTrans);
		else NGUIUtility.SetLabelText(k.GetNum().ToString(), labelTrans);
		NGUIUtility.SetSprite(k.GetIcon(), spriteTrans, true);
		currentIndex_++;
	}
	
	private void RefreshRemainTimes()
	{
		// The localized text is used as a format string, with the remaining count as argument {0}.
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_daily_task_times_remain_notify"), PlayerInfo.GetInstance().GetDailyTaskTimes()), remainLabelTrans);
	}
	
	public virtual void LoadTask()
	{
		// Command 2100 fetches the player's current daily task state, and the reply goes to
		// LoadTaskSuccess or LoadTaskFail.
		SocketNetCommand command = new SocketNetCommand(
			2100, 
			delegate(JsonValue jsonData){
				LoadTaskSuccess(jsonData);
			},
			delegate(JsonValue jsonData){
				LoadTaskFail(jsonData);
			});
		SocketManager.GetInstance().Send(command);
	}
	
	private void LoadTaskSuccess(JsonValue jsonData)
	{
		DailyTaskManager.GetInstance().Load(jsonData);
		RefreshUI();
	}
	
	private void LoadTaskFail(JsonValue jsonData)
	{
	}
	
	public virtual void OnHunt()
	{
		// A button press with no loaded task does nothing.
		if(DailyTaskManager.GetInstance().HasTask()) {
			DailyTaskState state = DailyTaskManager.GetInstance().GetDailyTaskState();
			if(state == DailyTaskState.UnStart) {
				AcceptTask();
			} else if(state == DailyTaskState.Start) {
				GiveUpTask();
			} else if(state == DailyTaskState.Finish) {
				GetReward();
			}
		}
	}
	
	private void AcceptTask()
	{
		SocketNetCommand command = new SocketNetCommand(
			2101, 
			delegate(JsonValue jsonData){
				AcceptTaskSuccess(jsonData);
			},
			delegate(JsonValue jsonData){
				AcceptTaskFail(jsonData);
			});
		SocketManager.GetInstance().Send(command);
	}
	
	private void AcceptTaskSuccess(JsonValue jsonData)
	{
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_daily_task_accept_task_notify"));
		DailyTaskManager.GetInstance().Load(jsonData);
		// The reply carries the new remaining count, so it is stored before RefreshRemainTimes
		// reads it.
		PlayerInfo.GetInstance().SetDailyTaskTimes(jsonData.Get("availDailyTaskCount").GetInt());
		RefreshUI();
		RefreshRemainTimes();
	}
	
	private void AcceptTaskFail(JsonValue jsonData)
	{
	}
	
	private void GiveUpTask()
	{
		SocketNetCommand command = new SocketNetCommand(
			2102, 
			delegate(JsonValue jsonData){
				GiveUpTaskSuccess(jsonData);
			},
			delegate(JsonValue jsonData){
				GiveUpTaskFail(jsonData);
			});
		SocketManager.GetInstance().Send(command);
	}
	
	private void GiveUpTaskSuccess(JsonValue jsonData)
	{
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_daily_task_give_up_task_notify"));
		DailyTaskManager.GetInstance().Load(jsonData);
		// Uses the remaining count already held by PlayerInfo. At zero or below, the panel closes
		// instead of refreshing.
		if(PlayerInfo.GetInstance().GetDailyTaskTimes() <= 0) {
			OnClose();
		} else {
			RefreshUI();
			RefreshRemainTimes();
		}
	}
	
	private void GiveUpTaskFail(JsonValue jsonData)
	{
	}
	
	private void GetReward()
	{
		SocketNetCommand command = new SocketNetCommand(
			2103, 
			delegate(JsonValue jsonData){
				GetRewardSuccess(jsonData);
			},
			delegate(JsonValue jsonData){
				GetRewardFail(jsonData);
			});
		SocketManager.GetInstance().Send(command);
	}
	
	private void GetRewardSuccess(JsonValue jsonData)
	{
		// Rewards are applied to the player before the manager reloads task state from the same
		// reply.
		RewardInfo rewardInfo = NetUtility.ProcessCurrency(jsonData, true);
		PlayerInfo.GetInstance().ReceiveRewardForQuickBattle(rewardInfo);
		DailyTaskManager.GetInstance().Load(jsonData);
		if(PlayerInfo.GetInstance().GetDailyTaskTimes() <= 0) {
			OnClose();
		} else {
			RefreshUI();
			RefreshRemainTimes();
		}
	}
	
	private void GetRewardFail(JsonValue jsonData)
	{
	}
	
	public virtual void OnClose()
	{
		// End comes from UIRootComponent. The give-up and reward handlers also take this path when
		// no tasks remain.
		End();
	}
}
