/*
 * Drives the convoy tab: it picks one of the ConvoyState screens from the shared convoy data in
 * RobManager, switches the prefab's widgets for that screen, and sends a socket command for each
 * button. ActiveTab either sends a fetch request (fetchNet) or calls FetchLocalInfo.
 * FetchLocalInfo maps ConvoyInfo's close, start or finish status, the remaining convoy count and
 * the held candidate onto a state through SetState. Button handlers send a command, and their
 * success callbacks update RobManager and call SetState again. Update polls every frame, but only
 * in convoying and hasCandidate, where it runs the two countdowns and moves on when they run out.
 */
using System;
using UnityEngine;

[Serializable]
public class ConvoyController : TabItemController
{

    /// <summary>
    /// Screens the tab can show. SetState handles every value except start, which only records
    /// itself. Update acts only on convoying and hasCandidate, so any other state stays until a
    /// handler or callback changes it.
    /// </summary>
    [Serializable]
    public enum ConvoyState
    {
        start,
        /// <summary>
        /// Set while the fetch request is in flight. Update has no case for it, so no further
        /// request is sent before FetchInfoSuccess picks the next state.
        /// </summary>
        fetchNet,
        convoying,
        noCandidate,
        hasCandidate,
        convoyFinish,
        noAvailCount,

    }

    /// <summary>
    /// Widget references for the upper half of the panel, assigned in the inspector; SetState shows
    /// and hides them per state.
    /// </summary>
    [Serializable]
    public class UpSide {

        public AbilityView enemyView;
        public GameObject[] rewardSlotObjs;
        public GameObject rewardRibbonsObj;
        public UILabel[] rewardRibbonLabels;
        public LanroRaU3dAnim rightBtnAnim;
    
        public GameObject convoyBtnObj;
        public UILabel convoyBtnLabel;


        public UILabel convoyQueryTimeTxt;

       
        public GameObject rewardBtnObj;
        public UILabel rewardBtnTxt;

        public GameObject speedUpBtnObj;
        public UILabel speedUpLabel;
  
        public UILabel rewardCoinTxt;
        public WidgetsSequence rewardCoinSequence;
        
        public UILabel remainCountTxt;
        public UILabel rewardIntroLabel;
        public UILabel stateIntroTxt;
        public UILabel winCountIntrolTxt;

        public GameObject convoyingObj;
        public UILabel requestQueryLabel;  

        public GameObject nullIconObj;
        public GameObject propInfoObj;

        public UpSide() {
            // The prefab's streak ribbons: one per entry of DefaultConvoyWinRewardCounts.
            rewardRibbonLabels = new UILabel[3];
        }
    }



    /// <summary>
    /// Widget references for the lower half, assigned in the inspector: the player's own view, the
    /// query button, the intro text and the rob log bar.
    /// </summary>
    [Serializable]
    public class DownSide
    {
        public RobPlayerView myView;
        public UILabel queryLabel;
        public UILabel queryFeeLabel;
        public UILabel rankListBtnLabel;
        public UILabel introLabel;
        public LanroRaU3dAnim queryBtnAnim;
        public GameObject inspireBtnObj;
        public GameObject[] robInfoSimpleObjects;
    }





    public UpSide upSide;
    public DownSide downSide;

    /// <summary>
    /// Resources path of the panel prefab that Create instantiates; the prefab must carry a
    /// ConvoyController component.
    /// </summary>
    [NonSerialized]
    static string CONVOY_PATH = "GUI/Warfare/Pirate/ConvoyPanel";
    /// <summary>
    /// Current screen. It starts as start, and InActiveTab and OnResume set it back to start, which
    /// leaves Update idle.
    /// </summary>
    public ConvoyState state_;

    /// <summary>
    /// Candidate returned by the latest successful query, or null when there is none.
    /// FetchLocalInfo chooses hasCandidate over noCandidate only while it is set, and OnConvoy
    /// sends its user id.
    /// </summary>
    ConvoyAbilityInfo curConvoyAbilityInfo_;
    /// <summary>
    /// Owning tab panel, set in Init. FetchLocalInfo, OnRank and OnMoreInfo read it, so Init must
    /// run before any of them.
    /// </summary>
    RobTabController robTabPanel_;

    public ConvoyController()
    {
        state_ = ConvoyState.start;
    }

    /// <summary>
    /// Instantiates the prefab, takes its ConvoyController and runs Init on it before returning, so
    /// callers get a controller that already has its tab panel and fixed labels.
    /// </summary>
    public static ConvoyController Create(RobTabController robTabPanel)
    {
        GameObject convoyControllerObj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load( CONVOY_PATH, typeof(GameObject)));
        ConvoyController controller = convoyControllerObj.GetComponent<ConvoyController>();
        controller.Init(robTabPanel);
        return controller;
    }

    /// <summary>
    /// Fills the texts that don't change with state, and hides the streak ribbons until a state
    /// with a candidate or a running convoy shows them.
    /// </summary>
    public virtual void Init(RobTabController robTabPanel)
    {
        this.robTabPanel_ = robTabPanel ;
        downSide.queryLabel.text = LanguageManager.GetInstance().GetText("rob_query_btn_name");
        // Shows the same coin fee that OnQuery checks before it sends a query.
        downSide.queryFeeLabel.text = GlobalConfigManager.CoinNumOfConvoySearch.ToString();

        downSide.rankListBtnLabel.text = LanguageManager.GetInstance().GetText("rob_rank_List_name");
        downSide.inspireBtnObj.SetActive(false);

 
        
        upSide.convoyBtnLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_item_btn_name") ;
        upSide.rewardBtnTxt.text = LanguageManager.GetInstance().GetText("arena_reward_btn") ;
        
        upSide.rewardIntroLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_reward_intro");
        upSide.requestQueryLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_query_ship_intro");
        upSide.speedUpLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_buy_btn_intro");
        
        upSide.requestQueryLabel.gameObject.SetActive(false);

        // Each ribbon label takes the win count at the same index of ConvoyWinRewardCounts, so
        // that list must have at least as many entries as there are labels.
        for (int i = 0; i < upSide.rewardRibbonLabels.Length; i ++ )
        {
            UILabel label = upSide.rewardRibbonLabels[i];
            label.text = string.Format(LanguageManager.GetInstance().GetText("dialog_convoy_streak_tag") , GlobalConfigManager.ConvoyWinRewardCounts[i].ToString());
        }

        upSide.rewardRibbonsObj.SetActive(false);
    }

    /// <summary>
    /// Resets the upper half to the empty look. It then asks the server for fresh data when
    /// RobManager says a fetch is due, or otherwise builds the screen from cached data at once.
    /// </summary>
    public override void ActiveTab()
    {
        this.gameObject.SetActive(true);
        base.ActiveTab();

        upSide.nullIconObj.SetActive(true);
        upSide.propInfoObj.SetActive(false);

        upSide.remainCountTxt.gameObject.SetActive(false);
        upSide.rewardIntroLabel.gameObject.SetActive(false);
        upSide.convoyingObj.SetActive(false);

        upSide.rightBtnAnim.gameObject.SetActive(true);
        downSide.queryBtnAnim.gameObject.SetActive(true);

        // With fetchNet the screen keeps the empty look until FetchInfoSuccess runs
        // FetchLocalInfo.
        if (RobManager.GetInstance().IsRequireFetch())
        {
            SetState(ConvoyState.fetchNet);
        }
        else
        {
            FetchLocalInfo();
        }
    }

    /// <summary>
    /// Drops the list of candidates seen in earlier queries, hides the panel and moves to start.
    /// Start has no branch in SetState, so no widgets change, and Update stops both countdowns.
    /// </summary>
    public override void InActiveTab()
    {
        base.InActiveTab();
        RobManager.GetInstance().ClearPreConvoyPlayers();
        this.gameObject.SetActive(false);
        SetState(ConvoyState.start);

        upSide.rightBtnAnim.gameObject.SetActive(false);
        downSide.queryBtnAnim.gameObject.SetActive(false);

    }

    /// <summary>
    /// Hides only the two button animations; unlike InActiveTab, it leaves the state and the
    /// panel's visibility as they are.
    /// </summary>
    public override void End()
    {
        upSide.rightBtnAnim.gameObject.SetActive(false);
        downSide.queryBtnAnim.gameObject.SetActive(false);
    }

    public override void NextFrame()
    {
        base.NextFrame();
    }

    #region calculate count down

    /// <summary>
    /// Records the new state and sets every widget that depends on it. The convoy info and the
    /// win-count template are read for all states, but only convoying and convoyFinish use them.
    /// </summary>
    void SetState(ConvoyState state)
    {
        this.state_ = state;
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
        
        string convoyWinCountIntro =LanguageManager.GetInstance().GetText("dialog_win_count_intro") ;
        if (state == ConvoyState.fetchNet)
        {
            // Only sends the request; the widgets are set later, when FetchInfoSuccess calls
            // FetchLocalInfo.
            RequestConvoyInfo();
        } 
        else if (state == ConvoyState.convoying)
        {
            upSide.rewardRibbonsObj.SetActive(true);
            upSide.nullIconObj.SetActive(false);
            upSide.propInfoObj.SetActive(true);
            upSide.remainCountTxt.gameObject.SetActive(false);
            upSide.rewardIntroLabel.gameObject.SetActive(false);
            upSide.convoyingObj.SetActive(true);
            downSide.inspireBtnObj.SetActive(true);
            convoyWinCountIntro =  string.Format(convoyWinCountIntro, convoyInfo.GetSuccessCount()) ;
            upSide.winCountIntrolTxt.text = convoyWinCountIntro;
            upSide.rightBtnAnim.PlayAnimation(true);
            downSide.queryBtnAnim.PlayAnimation(true);
            upSide.requestQueryLabel.gameObject.SetActive(false);
            // RefreshEnemyView writes the candidate's own reward into rewardCoinTxt, and
            // RefreshRewardCoin right after overwrites it with the base reward plus the streak
            // bonus, so this order decides which text stays.
            RefreshEnemyView(convoyInfo.GetPlayer());
            RefreshRewardCoin();
            // Must come after state_ is set above, because RefreshConvoyingInfo does nothing
            // outside convoying.
            RefreshConvoyingInfo();
        }
        else if (state == ConvoyState.noCandidate)
        {
            upSide.rewardRibbonsObj.SetActive(false);
            upSide.nullIconObj.SetActive(true);
            upSide.propInfoObj.SetActive(false);
            upSide.remainCountTxt.gameObject.SetActive(true);
            upSide.rewardIntroLabel.gameObject.SetActive(false);
            upSide.convoyingObj.SetActive(false);
            downSide.inspireBtnObj.SetActive(false);
            upSide.requestQueryLabel.gameObject.SetActive(true);
            upSide.rightBtnAnim.PlayAnimation(true);
            downSide.queryBtnAnim.PlayAnimation(false);
            string text = LanguageManager.GetInstance().GetText("dialog_convoy_no_candidate_state_intro");
            downSide.introLabel.text =  string.Format(text,GlobalConfigManager.PeriodOfConvoyInHour.ToString() );
            RefreshConvoyTimeTxt();
            // Dropping the candidate here means later calls to FetchLocalInfo land on noCandidate
            // until a new query succeeds.
            curConvoyAbilityInfo_=null;
        }
        else if (state == ConvoyState.hasCandidate)
        {
            upSide.rewardRibbonsObj.SetActive(true);
            upSide.nullIconObj.SetActive(false);
            upSide.propInfoObj.SetActive(true);
            upSide.remainCountTxt.gameObject.SetActive(true);
            upSide.rewardIntroLabel.gameObject.SetActive(true);
            upSide.convoyingObj.SetActive(false);
            downSide.inspireBtnObj.SetActive(false);
            upSide.requestQueryLabel.gameObject.SetActive(false);
            upSide.convoyBtnObj.SetActive(true);
            upSide.rewardBtnObj.SetActive(false);
            upSide.speedUpBtnObj.SetActive(false);

            // curConvoyAbilityInfo_ must be set here: FetchLocalInfo reaches this branch only when
            // it is non-null, and OnQuerySuccess assigns it before calling SetState.
            RefreshEnemyView(curConvoyAbilityInfo_);
            upSide.rightBtnAnim.PlayAnimation(false);
            downSide.queryBtnAnim.PlayAnimation(false);
            downSide.introLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_has_candidate_state_intro");
            RefreshConvoyTimeTxt();

        }
        else if (state == ConvoyState.noAvailCount)
        {
            upSide.rewardRibbonsObj.SetActive(false);
            upSide.nullIconObj.SetActive(true);
            upSide.propInfoObj.SetActive(false);
            upSide.remainCountTxt.gameObject.SetActive(true);
            upSide.rewardIntroLabel.gameObject.SetActive(false);
            upSide.convoyingObj.SetActive(false);
            downSide.inspireBtnObj.SetActive(false);
            upSide.requestQueryLabel.gameObject.SetActive(false);
            upSide.speedUpBtnObj.SetActive(true);
            upSide.convoyBtnObj.SetActive(false);
            upSide.rewardBtnObj.SetActive(false);
            upSide.rightBtnAnim.PlayAnimation(false);
            downSide.queryBtnAnim.PlayAnimation(true);
            string text = LanguageManager.GetInstance().GetText("dialog_convoy_no_candidate_state_intro");
            downSide.introLabel.text =  string.Format(text,GlobalConfigManager.PeriodOfConvoyInHour.ToString() );
            RefreshConvoyTimeTxt();
        }
        else if (state == ConvoyState.convoyFinish)
        {
            upSide.rewardRibbonsObj.SetActive(true);
            upSide.nullIconObj.SetActive(false);
            upSide.propInfoObj.SetActive(true);
            upSide.remainCountTxt.gameObject.SetActive(false);
            upSide.rewardIntroLabel.gameObject.SetActive(false);
            upSide.convoyingObj.SetActive(true);
            downSide.inspireBtnObj.SetActive(false);

            upSide.requestQueryLabel.gameObject.SetActive(false);
    
            upSide.convoyBtnObj.SetActive(false);
            upSide.rewardBtnObj.SetActive(true);
            upSide.speedUpBtnObj.SetActive(false);
           

            upSide.rightBtnAnim.PlayAnimation(false);
            downSide.queryBtnAnim.PlayAnimation(true);

            downSide.introLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_reward_desc");

            // A robbed convoy and one whose end time has passed both count as finished in
            // ConvoyInfo.IsFinish; this flag only picks which message is shown.
            if (convoyInfo.hasRob())
            {
                upSide.stateIntroTxt.text = LanguageManager.GetInstance().GetText("dialog_convoy_finish_robbed_intro");
            }
            else
            {
                upSide.stateIntroTxt.text = LanguageManager.GetInstance().GetText("dialog_convoy_finish_time_intro");
            }

            convoyWinCountIntro = string.Format(convoyWinCountIntro, convoyInfo.GetSuccessCount());
            upSide.winCountIntrolTxt.text = convoyWinCountIntro;

            RefreshEnemyView(convoyInfo.GetPlayer());
            RefreshRewardCoin();
        }
    }

    #region fetch info
    /// <summary>
    /// Sends the last fetch time with the request; the reply goes to FetchInfoSuccess.
    /// </summary>
    void RequestConvoyInfo()
    {
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_FETCH_ROB_INFO, FetchInfoSuccess);
        command.AddField("lastLogTime", RobManager.GetInstance().GetLastFetchTime());
        SocketManager.GetInstance().Send(command);
    }

    /// <summary>
    /// Lets RobManager store the reply first, so that FetchLocalInfo reads the updated convoy data.
    /// </summary>
    void FetchInfoSuccess(JsonValue json)
    {
        RobManager.GetInstance().FetchNow(json);
        FetchLocalInfo();
    }

    /// <summary>
    /// Maps cached data to a state. IsClose, IsStart and IsFinish exclude each other and cover
    /// every case (no convoy player; a player not yet finished; a player robbed or past the end
    /// time), so exactly one branch runs. For a closed convoy the remaining count is checked first:
    /// with no convoy permitted, the player sees noAvailCount even while a candidate is held.
    /// </summary>
    void FetchLocalInfo()
    {
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
        if (convoyInfo.IsStart())
        {
            SetState(ConvoyState.convoying);
        }
        else if (convoyInfo.IsClose())
        {
            if (!RobManager.GetInstance().IsPermitConvoy())
            {
                SetState(ConvoyState.noAvailCount);
            }
            else if ( curConvoyAbilityInfo_==null)
            {
                SetState(ConvoyState.noCandidate);
            }
            else
            {
                SetState(ConvoyState.hasCandidate);
            }
        }
        else if (convoyInfo.IsFinish())
        {
            SetState(ConvoyState.convoyFinish);
        }

        // Runs in every branch after the state is set, so the player's view and the convoy rob log
        // bar are redrawn on each fetch, activation and resume.
        RefreshMyBattleInfo();
        robTabPanel_.RefreshRobInfoBar(RobManager.GetInstance().GetConvoyRobLogInfoList(), downSide.robInfoSimpleObjects);
    }

    #endregion fetch info


    /// <summary>
    /// Shows a short tip at the tapped object's position, with the cap on wins that pay streak
    /// coins; RefreshRewardCoin applies the same cap.
    /// </summary>
    public virtual void OnConvoyRewardCoin(GameObject obj)
    {
        string text = string.Format(LanguageManager.GetInstance().GetText("dialog_convoy_tip_win_reward"), GlobalConfigManager.ConvoyWinCoinMaxCount);
        LightTipController.Create(text, 20, obj.transform.position);
    }

    #endregion

    #region when interface is actived

    /// <summary>
    /// Per-frame polling; only the two timed states do anything, and every other state is left as
    /// it is.
    /// </summary>
    public virtual void Update()
    {
        switch (state_)
        {
            case (ConvoyState.convoying):
                {
                    // A due fetch takes priority over the countdown. Switching to fetchNet also
                    // keeps this case from running again until the reply arrives.
                    if (RobManager.GetInstance().IsRequireFetch())
                    {
                        SetState(ConvoyState.fetchNet);
                    }
                    else
                    {
                        AssignConvoyCountdown();

                        // IsFinish becomes true once the end time is before the current time or
                        // the robbed flag is set, so the screen changes to convoyFinish on the
                        // first frame after that.
                        if (RobManager.GetInstance().GetConvoyInfo().IsFinish())
                        {
                            SetState(ConvoyState.convoyFinish);
                        }
                    }
                    break;

                }

            case (ConvoyState.hasCandidate):
                {
                    // Seconds since OnQuerySuccess stored lastQueryTime_. The candidate expires
                    // once this exceeds LimitConvoyQueryTime: with a limit of 60 and a query at
                    // 1000, time 1060 still shows a countdown of 0, and time 1061 moves to
                    // noCandidate, which also drops the candidate.
                    int diffSeconds = (int)(GameManager.GetInstance().GetCurrentTime()- lastQueryTime_);
                    if ( diffSeconds > GlobalConfigManager.LimitConvoyQueryTime)
                    {
                        lastQueryTime_ = 0;
                        SetState(ConvoyState.noCandidate);
                    }
                    else 
                    {
                        AssignCountdownTxt();
                    }
                    break;
                }
                
        }
    }

    #endregion

    #region convoy info page


    /// <summary>
    /// Game time of the latest successful query. Update and AssignCountdownTxt measure the
    /// candidate's remaining time from it, and it is reset to 0 when the candidate expires.
    /// </summary>
    long lastQueryTime_ ;


    /// <summary>
    /// Shows and plays both button animations again and rebuilds the screen from cached data
    /// without a network fetch. state_ is set to start first, so the previous state has no effect
    /// on which screen results.
    /// </summary>
    public override void OnResume()
    {
        base.OnResume();
        state_ = ConvoyState.start;
        upSide.rightBtnAnim.gameObject.SetActive(true);
        upSide.rightBtnAnim.PlayAnimation(true);
        downSide.queryBtnAnim.gameObject.SetActive(true);
        downSide.queryBtnAnim.PlayAnimation(true);
        FetchLocalInfo();
    }

    /// <summary>
    /// Hides both button animations, then opens the rank list with the tab panel's preRankList.
    /// </summary>
    public virtual void OnRank()
	{
        upSide.rightBtnAnim.gameObject.SetActive(false);
        downSide.queryBtnAnim.gameObject.SetActive(false);
		RobRankListController.Create( robTabPanel_.preRankList );
	}
    
    /// <summary>
    /// With no rob log entries it only shows a tip and returns, leaving the animations visible;
    /// otherwise it hides them and opens the convoy log list.
    /// </summary>
    public virtual void OnMoreInfo()
    {  
        if(RobManager.GetInstance().GetRobLogInfoCount() == 0)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_no_log_info")); 
            return;
        }

        upSide.rightBtnAnim.gameObject.SetActive(false);
        downSide.queryBtnAnim.gameObject.SetActive(false);
		RobInfoListController.Create(this.robTabPanel_.preRobInfoItem , RobLogType.convoy);
	}
	
	/// <summary>
	/// Allowed only while waiting for or holding a candidate, so no query runs during a convoy,
	/// while a fetch is pending or when no count is left. The coin check uses the same fee shown in
	/// Init and happens before anything is sent.
	/// </summary>
	public virtual void OnQuery(GameObject btnObject)
    {
		if (this.state_ != ConvoyState.noCandidate && this.state_ != ConvoyState.hasCandidate)
		{
			return;
		}

        if (!PlayerInfo.GetInstance().IsCoinEnough(GlobalConfigManager.CoinNumOfConvoySearch))
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
            return;
        }

	    SocketNetCommand command = 
            new SocketNetCommand(NetProtocol.ON_QUERY_CONVOY
                    , this.OnQuerySuccess
                    , this.OnQueryFail
                    );
        // Sends the ids of candidates gathered by earlier successful queries. OnQuerySuccess adds
        // each new one, and the list is cleared when the tab closes or a convoy starts.
        command.AddField("preGpIds", RobManager.GetInstance().GetPreConvoyPlayersJson());
        SocketManager.GetInstance().Send(command);
	}

    /// <summary>
    /// Builds the new candidate and stamps the query time before AssignCountdownTxt, so the
    /// countdown starts at the full LimitConvoyQueryTime, then shows hasCandidate. A repeat query
    /// replaces the held candidate and restarts the timer.
    /// </summary>
    public virtual void OnQuerySuccess(JsonValue json)
    {
        NetUtility.ProcessCurrency(json, true);

        JsonValue playerJson = json.Get("player");
        curConvoyAbilityInfo_ = new ConvoyAbilityInfo();
        curConvoyAbilityInfo_.Init(playerJson);
        lastQueryTime_ = GameManager.GetInstance().GetCurrentTime();
        AssignCountdownTxt();
        SetState(ConvoyState.hasCandidate);
        // Recorded after the state change; it joins the preGpIds sent by the next OnQuery.
        RobManager.GetInstance().AddConvoyPlayerInfo(curConvoyAbilityInfo_);
    }

    /// <summary>
    /// Fills the enemy view, the reward coin text and the reward slots from one candidate;
    /// abilityInfo must be non-null, since its methods are called directly.
    /// </summary>
    void RefreshEnemyView(ConvoyAbilityInfo abilityInfo)
    {
        upSide.enemyView.RefreshContent(abilityInfo);

        string convoyRewardCoin =  LanguageManager.GetInstance().GetText("dialog_convoy_query_state_reward_coin") ;
		upSide.rewardCoinTxt.text = string.Format(convoyRewardCoin, abilityInfo.GetRewardCoin() ) ;
        upSide.rewardCoinSequence.Refresh();
    
        RewardToSlotHelper.Create(abilityInfo.GetRewardInfo(), upSide.rewardSlotObjs, true);
    }

    /// <summary>
    /// Formats the running convoy's base reward together with the streak bonus. The bonus counts
    /// wins only up to ConvoyWinCoinMaxCount: with 7 wins, a cap of 5 and 100 coins per win, the
    /// bonus is 5 * 100 = 500.
    /// </summary>
    void RefreshRewardCoin()
    {
        string rewardCoinDesc = LanguageManager.GetInstance().GetText("dialog_base_reward_coin");
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();


        rewardCoinDesc = string.Format(rewardCoinDesc, convoyInfo.GetPlayer().GetRewardCoin() ,  Mathf.Min(convoyInfo.GetSuccessCount(), GlobalConfigManager.ConvoyWinCoinMaxCount) * GlobalConfigManager.ConvoyWinRewardCoin);

        upSide.rewardCoinTxt.text = rewardCoinDesc;
        upSide.rewardCoinSequence.Refresh();
    }

    /// <summary>
    /// Only updates the intro text while convoying, so calls made in any other state, such as from
    /// OnInspireSuccess, leave it unchanged.
    /// </summary>
    void RefreshConvoyingInfo()
    {
        if ( this.state_ == ConvoyState.convoying)
        {
            ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
            string text = null;
            if ( convoyInfo.GetInspireCount() <= 0)
            {
                text = LanguageManager.GetInstance().GetText("dialog_convoy_no_inspire_desc");
                // Before any inspire, this shows the bonus the first one would give. The math is
                // integer: a rate of 150 gives 150 * 100 / 1000 = 15, and 155 also gives 15.
                text = string.Format( text, GlobalConfigManager.GetInspireRate(0) * 100 / 1000);
            }
            else 
            {
                text = LanguageManager.GetInstance().GetText("dialog_convoy_cur_inspire_state_intro");
                // The bonus is shown as a whole percent, rounded to the nearest. For example, a
                // multiplier of 1.15 is shown as 15.
                text = string.Format(text,convoyInfo.GetInspireCount(), Mathf.RoundToInt((GetAddRateForInspire( convoyInfo.GetInspireCount()) - 1) * 100));
            }

            downSide.introLabel.text = text;
        }
    }

    /// <summary>
    /// Only status 2500 is handled: it shows the no-time tip, sets the local count to 0 and
    /// switches to noAvailCount. Any other code leaves the screen as it was.
    /// </summary>
    public virtual void OnQueryFail(JsonValue json)
    {
        int code = NetUtility.GetStatusCode(json);
        // 不足
        if (code == 2500) 
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_convoy_no_time_tip"));
            RobManager.GetInstance().SetConvoyCount(0);
            SetState(ConvoyState.noAvailCount);
        }

    }

    /// <summary>
    /// Does nothing unless a candidate is held. It sends the candidate's user id, and the reply
    /// goes to OnConvoySuccess or OnConvoyFail.
    /// </summary>
    public virtual void OnConvoy(GameObject btnObject)
    {
        if(this.state_ == ConvoyState.hasCandidate )
        {
            SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_CONVOY
                    , this.OnConvoySuccess 
                    , this.OnConvoyFail
                    );
            command.AddField("bGpId", curConvoyAbilityInfo_.GetUserId());
            SocketManager.GetInstance().Send(command);
        }
    }

    /// <summary>
    /// Applies the server's end time and remaining count, starts the local convoy with the held
    /// candidate and clears the earlier-candidates list. ConvoyStart only sets the player and the
    /// end time, so the inspire count, win count and robbed flag keep their current values.
    /// </summary>
    public virtual void OnConvoySuccess(JsonValue json)
    {
        long endTime = json.Get("endTime").GetLong();
        int availCount = json.Get("availCount").GetInt();
        RobManager.GetInstance().SetConvoyCount(availCount);
        RobManager.GetInstance().GetConvoyInfo().ConvoyStart(curConvoyAbilityInfo_, endTime);
        RobManager.GetInstance().ClearPreConvoyPlayers();
        SetState(ConvoyState.convoying);
    }

    /// <summary>
    /// For 2500, the count in the reply decides between noAvailCount and noCandidate. Every other
    /// code, including 2501, which adds its own tip, ends in noCandidate; that discards the held
    /// candidate, so a new query is needed.
    /// </summary>
    public virtual void OnConvoyFail(JsonValue json)
    {
        int code = NetUtility.GetStatusCode(json);
        if (code == 2500)
        {
            int availCount = json.Get("availCount").GetInt();
            RobManager.GetInstance().SetConvoyCount(availCount);
             WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_convoy_no_time_tip"));
            if (!RobManager.GetInstance().IsPermitConvoy())
            {
                SetState(ConvoyState.noAvailCount);
            }
            else
            {
                SetState(ConvoyState.noCandidate);
            }
        }
        else 
        {
            if(code == 2501 )
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_protect_by_other"));
            }
            SetState(ConvoyState.noCandidate);
        }
    }

    /// <summary>
    /// Acts only when no convoy is permitted. The price depends on how many buys were already made.
    /// The confirm dialog goes on the top layer with its mask kept, and confirming calls
    /// OnRequestSpeedup.
    /// </summary>
    public virtual void OnSpeedUp(GameObject btnObject)
    {
        if (!RobManager.GetInstance().IsPermitConvoy())
        {
            int money = GlobalConfigManager.GetConvoyBuyMoney(RobManager.GetInstance().GetConvoyBuyCount());
            string text = LanguageManager.GetInstance().GetText("dialog_convoy_buy_btn_confirm");
            text = string.Format(text, money);

            UIConfirmController ctrl = UIConfirmController.CreateWithText(this.OnRequestSpeedup, null, text);
            ctrl.SetFinalDepth(UIManager.TOP_LAYER_Z);
            ctrl.SetIsHideMaskLayer(false);
        }
    }

    /// <summary>
    /// The reply goes to OnSpeedUpSuccess; no failure handler is passed.
    /// </summary>
    public virtual void OnRequestSpeedup()
    {
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_BUY_CONVOY_COUNT
                    , this.OnSpeedUpSuccess );
        SocketManager.GetInstance().Send(command);
    }

    /// <summary>
    /// Stores the new remaining count and buy count, so the next OnSpeedUp price uses the updated
    /// buy count. It then goes to noCandidate, which also clears any held candidate.
    /// </summary>
    public virtual void OnSpeedUpSuccess(JsonValue json )
    {
        NetUtility.ProcessCurrency(json, true);
        int availCount = json.Get("availCount").GetInt();
        int buyCount = json.Get("buyCount").GetInt();
        RobManager.GetInstance().SetConvoyCount(availCount);
        RobManager.GetInstance().SetConvoyBuyCount(buyCount);
        SetState(ConvoyState.noCandidate);
    }

    /// <summary>
    /// The coin-full check runs before the state check, so its tip can appear in any state. The
    /// claim is only sent in convoyFinish, with the convoy player's user id.
    /// </summary>
    public virtual void OnReward(GameObject btnObject)
    {
        if (PlayerInfo.GetInstance().IsCoinFull())
        {
            WeakTipController.Create( LanguageManager.GetInstance().GetText("dialog_coin_full_notify") );
            return;
        }

        if (this.state_ == ConvoyState.convoyFinish)
        {
			SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_QUERY_FINISH
                    , this.OnRewardSuccess
                    , this.OnRewardFail
                    );
            command.AddField("bGpId", RobManager.GetInstance().GetConvoyInfo().GetPlayer().GetUserId());
            SocketManager.GetInstance().Send(command);
        }
    }

    /// <summary>
    /// The price and bonus are looked up with the current inspire count, which is the index of the
    /// next inspire: with 0 so far, it prices the first one. The percent uses the same integer math
    /// as RefreshConvoyingInfo.
    /// </summary>
    public virtual void OnInspire(GameObject inspireBtn)
    {
        if(this.state_ == ConvoyState.convoying)
        {
            ConvoyInfo convoyInfo =  RobManager.GetInstance().GetConvoyInfo();
            int inspireCount = convoyInfo.GetInspireCount();
            int inspireMoney =  GlobalConfigManager.GetInspireMoney(inspireCount) ;
            int inspirePercent = GlobalConfigManager.GetInspireRate(inspireCount) * 100 / 1000;
            string convoyInspireIntro = LanguageManager.GetInstance().GetText("dialog_convoy_inspire_intro");
            convoyInspireIntro = string.Format(convoyInspireIntro, inspireMoney , inspirePercent + "%");
            UIConfirmController ctrl= UIConfirmController.CreateWithText(this.OnInspireConfirm , null , convoyInspireIntro );
            ctrl.SetFinalDepth(UIManager.TOP_LAYER_Z);
            ctrl.SetIsHideMaskLayer(false);
        }
    }

    /// <summary>
    /// Reads the price again at confirm time and checks money before sending. The new inspire count
    /// comes from the reply rather than from adding one here.
    /// </summary>
    public virtual void OnInspireConfirm()
    {
        ConvoyInfo convoyInfo =  RobManager.GetInstance().GetConvoyInfo();
        int inspireCount = convoyInfo.GetInspireCount();
        int inspireMoney =  GlobalConfigManager.GetInspireMoney(inspireCount) ;
        if (!PlayerInfo.GetInstance().IsMoneyEnough(inspireMoney))
        {
            WeakTipController.Create( LanguageManager.GetInstance().GetText("basic_no_enough_money") );
            return;
        }
        
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_CONVOY_INSPIRE
                     , OnInspireSuccess);
        command.AddField("bGpId", convoyInfo.GetPlayer().GetUserId());
        SocketManager.GetInstance().Send(command);
    }

    /// <summary>
    /// Stores the server's inspire count, then redraws the player's view, whose multiplier depends
    /// on it, and the convoying intro.
    /// </summary>
    public virtual void OnInspireSuccess(JsonValue json)
    {
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
        NetUtility.ProcessCurrency(json, true);
        convoyInfo.SetInspireCount( json.Get("inspireCount").GetInt());
        RefreshMyBattleInfo();
        RefreshConvoyingInfo();
    }

    /// <summary>
    /// Once the convoy info is reset, the remaining count picks noAvailCount or noCandidate. The
    /// player's view is then redrawn with the inspire multiplier read from the reset info.
    /// </summary>
    public virtual void OnRewardSuccess(JsonValue json)
    {
        NetUtility.ProcessCurrency(json, true);
        RobManager.GetInstance().ResetConvoyInfo();
        if (!RobManager.GetInstance().IsPermitConvoy())
        {
            SetState(ConvoyState.noAvailCount);
        }
        else
        {
            SetState(ConvoyState.noCandidate);
        }
        RefreshMyBattleInfo();
    }

    public virtual void OnRewardFail(JsonValue json)
    {

    }

    /// <summary>
    /// Remaining query time is the limit minus the time elapsed: with a limit of 60, lastQueryTime_
    /// at 1000 and now at 1030, it shows 30.
    /// </summary>
    void AssignCountdownTxt()
    {
        string text = LanguageManager.GetInstance().GetText("dialog_convoy_countdown_info");
        int restSeconds = (int)(GlobalConfigManager.LimitConvoyQueryTime - (GameManager.GetInstance().GetCurrentTime() - lastQueryTime_));
        text = string.Format(text, restSeconds);
        upSide.convoyQueryTimeTxt.text = text ;
    }

    /// <summary>
    /// Seconds left until the convoy ends, floored at 0 so a late frame shows zero rather than a
    /// negative time. TimeSpan prints this as hh:mm:ss, for example 3725 seconds as 01:02:05.
    /// </summary>
    void AssignConvoyCountdown()
    {
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
        int diffTime = (int)(convoyInfo.GetEndTime() - GameManager.GetInstance().GetCurrentTime());
        if (diffTime < 0)
        {
            diffTime = 0;
        }

        TimeSpan timespan = TimeSpan.FromSeconds(diffTime);

        string text = LanguageManager.GetInstance().GetText("dialog_convoy_time_intro");
        upSide.stateIntroTxt.text =  string.Format(text, timespan.ToString());
    }

    /// <summary>
    /// Turns an inspire count into a multiplier kept in thousandths. It starts at 1000 and adds one
    /// list entry per inspire, reusing the last entry once the count passes the end of the list.
    /// With the list [100, 50] and 3 inspires: 1000 + 100 + 50 + 50 = 1200, returned as 1.2; with 0
    /// inspires it returns 1.0.
    /// </summary>
    float GetAddRateForInspire(int inspireCount)
    {
        System.Collections.Generic.List<int> rateList = GlobalConfigManager.ConvoyAddRatePerInspires;
        int totalRate = 1000;
        for (int i = 0; i < inspireCount; i++)
        {
            if (i >= rateList.Count)
            {
                totalRate += rateList[rateList.Count - 1];
            }
            else
            {
                totalRate += rateList[i];
            }
        }

        return totalRate * 1.0f / 1000;
    }

    /// <summary>
    /// Refreshes the player's own data before drawing it, and passes the current inspire multiplier
    /// to the view.
    /// </summary>
    void RefreshMyBattleInfo()
    {
        ConvoyInfo convoyInfo = RobManager.GetInstance().GetConvoyInfo();
        RobPlayerInfo rcPlayerInfo = RobManager.GetInstance().GetMyRobPlayerInfo();
        rcPlayerInfo.RefreshMySelf();
        downSide.myView.SetIsMine(true);
        downSide.myView.RefreshContent(rcPlayerInfo, GetAddRateForInspire(convoyInfo.GetInspireCount()));
    }

    /// <summary>
    /// Shows how many convoys are left, from RobManager's count.
    /// </summary>
    void RefreshConvoyTimeTxt()
    {
        upSide.remainCountTxt.text = LanguageManager.GetInstance().GetText("dialog_no_convoy_count");
        upSide.remainCountTxt.text = string.Format(LanguageManager.GetInstance().GetText("dialog_convoy_remain_count"), RobManager.GetInstance().GetConvoyCount());
    }

    #endregion
}
