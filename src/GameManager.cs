/*
 * Keeps game time and the ship-scene lifecycle in a lazily created singleton. Update adds each
 * frame's delta to curTime_, then ticks the schedulers and rob detector built by StartScheduler,
 * plus one-shot schedulers queued in schedulerList_. Init or InitEasier must run before Update,
 * since Update dereferences those schedulers and the detector. ShipScenePostLoad and ShipSceneOut
 * bracket a stay in the ship scene: entry enables displays and arms touch after a delay, and exit
 * disables them again.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class GameManager
{
    const int MUSIC_STEP_TIME = 20;
    const int MESSAGE_STEP_TIME = 1;

    GameObject ship_;
    bool isLoginFinished_;
    bool isModelFinished_;
    bool isInPause_;
    bool canTouch_;
    Scheduler physicalPowerScheduler_;
    Scheduler musicScheduler_;
    Scheduler messageScheduler_;
	
	VarDetect robTimeDetect_;

	// 当前系统时间(可能不同步).
    double curTime_;
    /// <summary>
    /// One-shot schedulers: Update runs each ready callback and removes that scheduler in the same
    /// RemoveAll pass, so every entry fires at most once.
    /// </summary>
    List<Scheduler> schedulerList_;

    #region 接口.
    public GameManager()
    {
        schedulerList_ = new List<Scheduler>();
    }

    static GameManager instance_ = null;
    public static GameManager GetInstance()
    {
        if (instance_ == null)
            instance_ = new GameManager();
        return instance_;
    }

	/// <summary>
	/// Only forgets the instance; a later GetInstance builds a new one with isLoginFinished_ false
	/// and no schedulers until StartScheduler runs.
	/// </summary>
	public static void Clear()
	{
		instance_ = null;
	}

    public virtual void Update(float deltaTime)
    {
        // Time advances before the detectors run, so RobDetectFun compares against this frame's
        // time.
        curTime_ += deltaTime;
        if (physicalPowerScheduler_.IsReady(deltaTime))
            PlayerInfo.GetInstance().AddPhysicalPower(GlobalConfigManager.RecoverPhysicalPowerNum);
        if (messageScheduler_.IsReady(deltaTime))
        {
			// The scene test comes after IsReady, so the message scheduler keeps being asked every
			// frame whatever the scene.
			if (IsPermitMsgInfoProcess())
	            MessageManager.GetInstance().Update();
        }
        if (musicScheduler_.IsReady(deltaTime))
            AudioManager.GetInstance().RandomMixMusic();
		robTimeDetect_.Update();

        schedulerList_.RemoveAll((Scheduler scheduler) =>
        {
            if (scheduler.IsReady(deltaTime))
            {
                scheduler.RunCallback();
                return true;
            }
            return false;
        });
    }

    public virtual bool Init()
    {
        isModelFinished_ = true;
        // Init also switches scenes; InitEasier below does the same setup without the scene
        // change.
        SceneToShipOutSide();
        StartScheduler();
        isInPause_ = false;
        return true;
    }

    public virtual bool InitEasier()
    {
        isModelFinished_ = true;
        StartScheduler();
        isInPause_ = false;
        return true;
    }

    public virtual void LockRecoveryFromBackground()
    {
        isInPause_ = true;
    }

    public virtual void UnLockRecoveryFromBackground()
    {
        isInPause_ = false;
    }

    public virtual bool IsInPause()
    {
        return isInPause_;
    }

    public virtual void StartScheduler()
    {
        physicalPowerScheduler_ = new Scheduler();
        physicalPowerScheduler_.SetSpanTime(GlobalConfigManager.RecoverPhysicalPowerTime);

        musicScheduler_ = new Scheduler();
        musicScheduler_.SetSpanTime(MUSIC_STEP_TIME);

        messageScheduler_ = new Scheduler();
        messageScheduler_.SetSpanTime(MESSAGE_STEP_TIME);

		robTimeDetect_ = new VarDetect(
			RobDetectFun, RobChangeFun);
    }

	public virtual bool RobDetectFun()
	{
		// True while the player holds fewer rob chances than the maximum and a full period has
		// passed since the last recovery, with the period multiplied by 60 before comparing.
		// Example: recover time 1000 and period 5 give 1000 + 300 = 1300, so this turns true once
		// curTime_ exceeds 1300.
		return
			(PlayerInfo.GetInstance().GetRobAvailableCount() <
			GlobalConfigManager.MaxTimesOfPillage &&
			PlayerInfo.GetInstance().GetRobRecoverTime() +
			(GlobalConfigManager.PeriodOfPillageTime * 60) < curTime_);
	}

	public virtual void RobChangeFun(bool newState)
	{
		// Only a change to true grants one chance; restarting the period from the current time
		// makes RobDetectFun false again until the next period elapses.
		if (newState)
		{
			PlayerInfo.GetInstance().AddRobAvailableCount(1);
			PlayerInfo.GetInstance().SetRobRecoverTime((long)curTime_);
		}
	}

    public virtual long GetCurrentTime()
    {
        return (long)curTime_;
    }

    public virtual void SetCurrentTime(long curTime)
    {
        // Replaces the accumulated time outright, dropping any fraction built up from deltas.
        curTime_ = curTime;
    }

    public virtual bool IsModelFinished()
    {
        return isModelFinished_;
    }

    public virtual bool CanTouch()
    {
        return canTouch_;
    }

    public virtual void EnableCanTouch()
    {
        canTouch_ = true;
    }

    public virtual void DisableCanTouch()
    {
        canTouch_ = false;
    }

    public virtual bool IsPermitMsgInfoProcess()
    {
		// Message processing is allowed only when a scene manager and a current scene exist and
		// that scene is named ShipInside.
		return (HTSceneManager.GetInstance() != null &&
			HTSceneManager.GetInstance().GetCurrentScene() != null &&
            HTSceneManager.GetInstance().GetCurrentScene().GetName().Equals(
            "ShipInside"));
    }
    #endregion
	
	public virtual void SceneToShipOutSide()
	{
		HTScene newScene = null;
		// TestBattleScene is chosen only when starting from StartupScene with the Unity level
		// OnBattle loaded; every other case loads ShipInsideScene. The scene is initialised before
		// it is handed to LoadScene.
		if (HTSceneManager.GetInstance().GetCurrentScene().GetName()
				.Equals("StartupScene") && 
				Application.loadedLevelName.Equals("OnBattle"))
		{
			newScene = new TestBattleScene();
		}
		else
		{
			newScene = new ShipInsideScene();
		}
		newScene.Init();
		HTSceneManager.GetInstance().LoadScene(newScene);
  	}
  	
	public virtual void ShipScenePostLoad()
	{
	    // The gift pull happens once per GameManager instance; later returns to the ship skip it.
	    if (!isLoginFinished_)
	    {
	    	isLoginFinished_ = true;
	    	GiftManager.GetInstance().Pull();
	    }
	
	    TaskManager.GetInstance().ProcessAllTask();
	    TaskManager.GetInstance().ProcessNewbieRewardTasks();
	    TaskManager.GetInstance().ProcessDailySignInTasks();
	    TaskManager.GetInstance().ProcessTotalSignInRewardTasks();
	    TaskManager.GetInstance().ShowNewbieIcon();
	    DailyTaskManager.GetInstance().ProcessTask();
		
	    // Touch is enabled by a one-shot scheduler with span 1 rather than immediately, through
	    // the list ticked in Update.
	    Scheduler scheduler = new Scheduler();
	    scheduler.SetSpanTime(1);
	    scheduler.SetCallback(EnableCanTouch);
	    schedulerList_.Add(scheduler);
	    // If a dialog message is pending, guide handling waits for that dialog's callback;
	    // otherwise it runs now.
	    if (MessageManager.GetInstance().HasDialogMsg())
	        MessageManager.GetInstance().SetDialogMsgCallback(CallableAdapter.Create(GuideHandle));
	    else
	        GuideHandle();
	    MessageManager.GetInstance().EnableDisplay();
	    GiftManager.GetInstance().EnableDisplay();
	    DailyTaskManager.GetInstance().EnableDisplay();
	}
	
	/// <summary>
	/// Unlocks and prepares the guide, then either opens the fight transcript's custom page, or
	/// plays main music and advances the guide or opens the navigator page for the session page.
	/// Every branch ends in GuideHandleFinalCallback, so the session page is reset.
	/// </summary>
	void GuideHandle()
	{
		GuideManager.GetInstance().SetLock(false);
		GuideManager.GetInstance().PrepareGuide();
		if (SessionManager.GetInstance().IsFightTranscript())
		{
			BaseCustomPage page = SessionManager.GetInstance().GetCustomPage();
			if (page != null)
				page.OpenPage();
			GuideHandleFinalCallback();
		}
		else
		{
			AudioManager.GetInstance().PlayMainMusic();
	        if (GuideManager.GetInstance().IsWorking())
	        {
	            GuideManager.GetInstance().NextAction();
	            GuideHandleFinalCallback();
	        }
	        else
	        {
	            SessionManager.Page sessionPage = SessionManager.GetInstance().GetPage();
	            if (sessionPage == SessionManager.Page.Arena)
	                NavigatorManager.GetInstance().OpenPage(50000);
	            else if (sessionPage == SessionManager.Page.Rob)
	                NavigatorManager.GetInstance().OpenPage(90000);
	            else if (sessionPage == SessionManager.Page.Friend)
	                NavigatorManager.GetInstance().OpenPage(110000);
	            else if (sessionPage == SessionManager.Page.Fish)
	                NavigatorManager.GetInstance().OpenPage(100000);
	            GuideHandleFinalCallback();
	        }
		}
	}
	
	void GuideHandleFinalCallback()
	{
        SessionManager.GetInstance().ResetPage();
    }
    
    /// <summary>
    /// Undoes ShipScenePostLoad: hides the three displays, relocks the guide, clears weak tips and
    /// disables touch.
    /// </summary>
    public virtual void ShipSceneOut()
    {
		MessageManager.GetInstance().DisableDisplay();
        GiftManager.GetInstance().DisableDisplay();
        DailyTaskManager.GetInstance().DisableDisplay();
		GuideManager.GetInstance().SetLock(true);
		WeakTipManager.GetInstance().Clear();
		DisableCanTouch();
	}
}
