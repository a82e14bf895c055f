/*
 * Runs the scripted new-player guide as a queue of configured steps. Init loads every step from
 * the language-specific config, and LoginPostInit loads the IDs this user has already finished.
 * PrepareGuide then queues the unfinished steps for the player's current level. NextAction
 * dequeues one step and ItemHandler shows its UI or runs it directly. EndAction records the
 * finished step, saves progress when a transaction ends, and advances unless paused. Finished IDs
 * build up in currentGuideData_ until a transaction boundary, then merge into saveGuideData_,
 * which is written whole to a per-user JSON file.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;
using MyGUITools;
using Holoville.HOTween;


[System.Serializable]
public class GuideManager : RootManager
{

	/// <summary>
	/// The language suffix from LanguageManager is appended to this name, so each language loads
	/// its own step list.
	/// </summary>
	private const string CONFIG_FILE = "GameConfigGuide";
	private const string CONFIG_ROOT = "root";
	private const string SAVE_FILE_FORMAT = "GuideData{0}";
	private const string BATTLE_DEMO_SETTING_FILE = "BattleDemoSetting";

	private const short CMD_CABIN_LIST = 901;
	private const short CMD_BASIC = 1001;
	private const short CMD_SKIP_USER_GUIDE = 1008;
	private const short CMD_TASK_FINISH = 1060;

	private const int STATUS_ALREADY_EXIST = 1023;


	/// <summary>
	/// Used by other classes; nothing in this class reads it.
	/// </summary>
	public const int ASSIST_COLLECT_COIN = 100; //辅助引导摇钱金额  
	
	/// <summary>
	/// Created on the first GetInstance call and shared by every caller after that.
	/// </summary>
	private static GuideManager instance_ = null;

	//所有的数据
	private Dictionary<int,GuideItem> data_ = new Dictionary<int,GuideItem>();

	//当前步骤可以点击
	private Queue<GuideItem> currentQueue_ = new Queue<GuideItem>();

	//保存完成的数据
	private HashSet<int> saveGuideData_ = new HashSet<int>();

	/// <summary>
	/// IDs of steps finished since the last save; SaveGuideData moves them into saveGuideData_, and
	/// RollbackTransaction or SkipTransaction throws them away.
	/// </summary>
	private List<int> currentGuideData_ = new List<int>();

	/// <summary>
	/// True while PrepareGuide found at least one pending step for the current level.
	/// </summary>
	private bool isWorking_ = false;

	/// <summary>
	/// Set from outside through SetLock; while it is true, IsWorking reports false even if steps
	/// are queued.
	/// </summary>
	private bool isLock_ = false;

	/// <summary>
	/// While true, EndAction does not start the next step by itself; pause and play steps toggle
	/// it.
	/// </summary>
	private bool isPause_ = false;
	
	
	/// <summary>
	/// The guide UI shown for the current step, if any; ClearCurrentUI ends it before anything
	/// replaces it.
	/// </summary>
	private UIComponent currentUI_ = null;

	private GuideItem currentItem_ = null;


	public GuideManager(){}
	
	public static GuideManager GetInstance()
	{
		if(instance_ == null)
			instance_ = new GuideManager();
		
		return instance_;	
	}

	/// <summary>
	/// Also empties data_, so the guide has no steps until Init runs again; the save file on disk
	/// is left as it is.
	/// </summary>
	public virtual void Clear()
	{
		data_.Clear();
		currentQueue_.Clear();
		saveGuideData_.Clear();
		currentGuideData_.Clear();
		
		currentUI_ = null;

		currentItem_ = null;

		isPause_ = false;

		isWorking_ = false;

		isLock_ = false;
	}

	public override void Init()
	{
		isPause_ = false;

		isWorking_ = false;

		isLock_ = false;
		
		currentUI_ = null;
		
		currentItem_ = null;
		
		//加载配置文件
		JsonValue configRoot =  HTUtility.LoadJsonConfig(CONFIG_FILE + LanguageManager.GetInstance().GetLanguageSuffix()).Get(CONFIG_ROOT);
		
		// Later entries with a duplicate ID overwrite earlier ones in data_.
		for(int i = 0; i < configRoot.GetLength(); ++i)
		{	
			GuideItem item = new GuideItem();
			item.Init(configRoot.Get(i));
			data_[item.GetID()] = item;
		}	
	}
	
	public virtual void LoginPostInit()
	{
		// A second call only logs an error and still reads the file; the HashSet ignores IDs that
		// are already present.
		if(saveGuideData_.Count > 0)
			Debug.LogError("[GuideManager] Don't invoke this method again");
		
		//从玩家数据中获取
		JsonValue jsonData = HTUtility.ReadJsonFromFile(string.Format(SAVE_FILE_FORMAT,((UserEntity)PlayerInfo.GetInstance()).GetUserId()));
		if(jsonData != null)
		{
			JsonValue root =  jsonData.Get(CONFIG_ROOT);
			for(int i = 0; i < root.GetLength(); ++i)
				saveGuideData_.Add(root.Get(i).GetInt());
		}
	}

	/// <summary>
	/// Only steps whose level equals the player's level exactly are queued, in data_'s enumeration
	/// order. Steps for lower levels that were never finished are not picked up again.
	/// </summary>
	public virtual void PrepareGuide()
	{
		currentQueue_.Clear();

		foreach(GuideItem item in data_.Values)
		{
			if(((UserEntity)PlayerInfo.GetInstance()).GetLevel() == item.GetLevel() && !saveGuideData_.Contains(item.GetID()))
			{
				currentQueue_.Enqueue(item);
			}
		}
		
		if(currentQueue_.Count > 0)
			isWorking_ = true;
		else
			isWorking_ = false;
	}

	public virtual bool IsWorking()
	{
		return isWorking_ && !isLock_;
	}

	
	/// <summary>
	/// Drops the steps finished but not yet saved, so the queue restarts at the first unsaved step
	/// of the current level. The pause flag is left unchanged.
	/// </summary>
	public virtual void RollbackTransaction()
	{
		ClearCurrentUI();

		currentGuideData_.Clear();

		PrepareGuide();

		UIManager.GetInstance().CloseAllUI();

		currentItem_ = null;
	}
	
	
	public virtual void NextAction()
	{
		if(currentQueue_.Count > 0)
		{
			currentItem_ = currentQueue_.Dequeue();
			ItemHandler(currentItem_);
		}
	}
	

	public virtual void Pause()
	{
	}


	public virtual void Stop()
	{
	}

	
	/// <summary>
	/// Needs a current step; with currentItem_ null this throws.
	/// </summary>
	public virtual void SkipCurrentTransaction()
	{
		SkipTransaction(currentItem_.GetTransactionId());
	}
	
	public virtual void SkipTransaction(int transactionId)
	{
		ClearCurrentUI();

		currentGuideData_.Clear();

		UIManager.GetInstance().CloseAllUI();

		currentItem_ = null;

		// Marks every step of the transaction as finished, whatever its level, so steps not yet
		// reached are skipped too.
		foreach(GuideItem item in data_.Values)
		{
			if(transactionId == item.GetTransactionId())
				currentGuideData_.Add(item.GetID());
		}

		if(currentGuideData_.Count > 0)
			SaveGuideData();

		PrepareGuide();
	}

	public virtual void EndAction()
	{
		ClearCurrentUI();

		// Steps that act directly, without a controller, call back into EndAction while still
		// current, so the previous step has already been cleared.
		if(currentItem_ != null)
		{
			//是否自动执行
			if(currentItem_.IsClick())
				GuideEventHandler.Process(currentItem_);

			// Checked again because Process may reach code such as SkipTransaction or
			// RollbackTransaction, and both set currentItem_ to null.
			if(currentItem_ != null)
			{
				currentGuideData_.Add(currentItem_.GetID());
				// When the queue is empty the level's batch is done: progress is saved and
				// PrepareGuide queues whatever is now pending, for example steps for a new level.
				if(currentQueue_.Count <= 0)
				{
					SaveGuideData();

					PrepareGuide();
				}
				else
				{
					//如果引导步骤切换，先保存,这样即便无法完成后期步骤，不用重新开始
					GuideItem nextItem = currentQueue_.Peek();
					// For queued steps A and B in transaction 1 and C in transaction 2: ending A
					// saves nothing, ending B saves A and B because C starts a new transaction.
					if(nextItem.GetTransactionId() != currentItem_.GetTransactionId())
						SaveGuideData();
				}
			}
		}

		currentItem_ = null;

		//是否直接开始下一步
		if(!IsPause())
			NextAction();
	}

	
	public virtual bool IsDragAction()
	{
		return currentItem_ != null && currentItem_.IsDragAction();
	}
	
	public virtual bool IsGetRewardAction()
	{
		return currentItem_ != null && currentItem_.IsGetRewardAction();
	}
	
	public virtual bool IsSpeedUpAction()
	{
		return currentItem_ != null && currentItem_.IsSpeedUpAction();
	}
	
	public virtual bool IsSelectCabinAction()
	{
		return currentItem_ != null && currentItem_.IsSelectCabinAction();
	}

	public virtual bool IsCollectCoinAction()
	{
		return currentItem_ != null && currentItem_.IsCollectCoinAction();
	}

	public virtual bool IsWaitNetAction()
	{
		return currentItem_ != null && currentItem_.IsWaitNetAction();
	}

	public virtual bool IsWaitNetSuccessAction()
	{
		return currentItem_ != null && currentItem_.IsWaitNetSuccessAction();
	}

	/// <summary>
	/// Lock only hides the guide from IsWorking; unlike pause it does not stop EndAction from
	/// advancing.
	/// </summary>
	public virtual void SetLock(bool val)
	{
		isLock_ = val;
	}

	public virtual bool IsLock()
	{
		return isLock_;
	}

	public virtual void SetPause(bool val)
	{
		isPause_ = val;
	}

	public virtual bool IsPause()
	{
		return isPause_;
	}

	/// <summary>
	/// Rewrites the full set of finished IDs each time instead of appending, so the file always
	/// holds the complete history for this user.
	/// </summary>
	private void SaveGuideData()
	{
		foreach(int val in currentGuideData_)
			saveGuideData_.Add(val);

		currentGuideData_.Clear();
		
		JsonValue jsonData = JsonValue.Object();
		JsonValue root = JsonValue.Array();

		foreach(int val in saveGuideData_)
			root.Add(val);

		jsonData.Add(CONFIG_ROOT, root);

		HTUtility.WriteJsonToFile(jsonData, string.Format(SAVE_FILE_FORMAT,((UserEntity)PlayerInfo.GetInstance()).GetUserId()));
	}


	/// <summary>
	/// Each step type either creates a controller that later calls EndAction itself, or acts
	/// directly and ends the step here.
	/// </summary>
	private void ItemHandler(GuideItem item)
	{
		ClearCurrentUI();
		
		if(item.IsTalkAction())
		{
			currentUI_ = GuideTalkController.Create(item);
		}
		else if(item.IsClick())
		{
			currentUI_ = GuideTouchController.Create(item);
		}
		else if(item.IsDragAction())
		{
			currentUI_ = GuideDragController.Create(item);
		}
		else if(item.IsDelayAction())
		{
			currentUI_ = GuideDelayController.Create(item);
		}
		else if(item.IsGetRewardAction() || item.IsGetRewardForTranscriptAction())
		{
			// No UI is created; the step stays current until the server replies and
			// GetRewardHandlerSuccess or GetRewardHandlerFail runs.
			GetRewardHandler(item);
		}
		else if(item.IsAutoRunCMDAction())
		{
			GuideEventHandler.Process(item);
			EndAction();
		}
		else if(item.IsPauseAction())
		{
			// Pause is set before EndAction so the step is recorded but the next one is not
			// started.
			SetPause(true);
			EndAction();
		}
		else if(item.IsPlayAction())
		{
			// Clearing pause first lets the EndAction call go on to the next step.
			SetPause(false);
			EndAction();
		}
		else if(item.IsWaitNetAction())
		{
		}
		else if(item.IsWaitNetSuccessAction())
		{
		}
		else if(item.IsRelocateCameraAction())
		{
			UIManager.GetInstance().ReLocateCamera3D();
			EndAction();
		}
		else if(item.IsCloseAllWinAction())
		{
			UIManager.GetInstance().CloseAllUI();
			currentUI_ = null;
			EndAction();
		}
		else if(item.IsPlayBattleAction())
		{
			JsonValue jsonData = HTUtility.LoadJsonSetting(BATTLE_DEMO_SETTING_FILE);
			BattleParams battleParams = new BattleParams(BattleSourceType.guide,jsonData.Get(CONFIG_ROOT));
			BattlePlayerScene scene = BattlePlayerScene.Create(battleParams);
			HTSceneManager.GetInstance().LoadScene(scene);
			EndAction();
		}
	}

	private void ClearCurrentUI()
	{
		if(currentUI_ != null)
		{
			currentUI_.End();
			currentUI_ = null;
		}		
	}

	private void GetRewardHandler(GuideItem item)
	{
		SocketNetCommand command = new SocketNetCommand(CMD_TASK_FINISH, GetRewardHandlerSuccess, GetRewardHandlerFail);

		// Reward steps for transcripts are sent as non-blocking requests; other reward steps keep
		// the command's default.
		if(item.IsGetRewardForTranscriptAction())
			command.SetIsBlock(false);

		// The step's event ID is sent as the task ID to be finished.
		command.AddField("taskId", item.GetEventId());

		SocketManager.GetInstance().Send(command);	
	}

	private void GetRewardHandlerSuccess(JsonValue jsonData)
	{
		RewardInfo rewardInfo = NetUtility.ProcessCurrency(jsonData);

		// Reads currentItem_, which is still the reward step because nothing ends it before the
		// reply.
		if(currentItem_.IsGetRewardForTranscriptAction())
			PlayerInfo.GetInstance().ReceiveRewardForTranscript(rewardInfo);
		else
			PlayerInfo.GetInstance().ReceiveReward(rewardInfo);


		EndAction();
	}

	private void GetRewardHandlerFail(JsonValue jsonData)
	{
		// An already-exists status counts as a success, so the step ends without granting the
		// reward again; any other failure asks the player whether to retry.
		if(NetUtility.GetStatusCode(jsonData) == STATUS_ALREADY_EXIST)
			EndAction();
		else
			UIConfirmController.CreateRootPanel(GetRewardAgain,LanguageManager.GetInstance().GetText("dialog_guide_get_reward_notify"));
	}

	private void GetRewardAgain()
	{
		GetRewardHandler(currentItem_);
	}


	public virtual void SkipAllGuide()
	{
		// Local guide state is cleared only after the server confirms the skip.
		SocketNetCommand command = new SocketNetCommand(CMD_SKIP_USER_GUIDE, CallableAdapter.Create(SkipAllGuideSuccess));
		SocketManager.GetInstance().Send(command);
	}
	
	/// <summary>
	/// Clears all guide data and windows, then reloads player data through a chain of replies:
	/// basic data, then the cabin list.
	/// </summary>
	public virtual void SkipAllGuideSuccess()
	{
		Clear();
		UIManager.GetInstance().CloseAllUI();

		SyncBasicData();
	}

	private void SyncBasicData()
	{
		SocketNetCommand command = new SocketNetCommand(CMD_BASIC, SyncBasicOver);
		SocketManager.GetInstance().Send(command);
	}

	private void SyncBasicOver(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();

		LoadCabin();
	}
	
	private void LoadCabin()
	{
		SocketNetCommand command = new SocketNetCommand(CMD_CABIN_LIST, LoadCabinSuccess);
		SocketManager.GetInstance().Send(command);
	}
	/// <summary>
	/// Replaces the current ship's cabins with the server's list. Cabin and sailor models are
	/// released and created again only when the current scene is named ShipInside.
	/// </summary>
	public virtual void LoadCabinSuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().GetCurShip().ClearCabin();
		PlayerInfo.GetInstance().GetCurShip().LoadCabins(json.Get("cabins"));
		PlayerInfo.GetInstance().PostLoad();
		
		string sceneType = HTSceneManager.GetInstance().GetCurrentScene().GetName();
		if (sceneType.Equals("ShipInside")){
			CabinManager.GetInstance().ReleaseModel();
			SailorManager.GetInstance().ReleaseModel();
			CabinManager.GetInstance().CreateModel();
			SailorManager.GetInstance().CreateModel();
		}
	}


}
