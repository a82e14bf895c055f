/*
 * Runs the arena screen. It fills the labels, loads the enemy ladder and any pending reward from
 * ArenaManager's cache or from the server, and handles buying battles, claiming rewards, attacking
 * an enemy and opening logs. Control runs through SetState: NextFrame enters fetchEnemy, Update
 * enters it again on a timer, and each reply path ends in normal or fetchReward, so the next fetch
 * gets past the repeat guard. An attack goes from OnStartBattle to a confirmation dialog, then to
 * ArenaEasierBattle's server request, then to OnStartReplay, which records an ArenaInfo log and
 * loads the battle scene. ArenaInfo holds one battle record with getters that depend on the
 * player's role, and ArenaCallable adapts typed handlers to the Boo callback interface used by
 * socket commands and list items.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// Inspector fields bind the panel's labels, bars and containers; the rest is runtime state rebuilt
/// from ArenaManager and PlayerInfo whenever enemies are fetched.
/// </summary>
[Serializable]
public class ArenaController : UIRootComponent
{
    /// <summary>
    /// Only fetchEnemy does work in SetState; fetchReward and normal are just recorded. Leaving
    /// fetchEnemy is what lets the next fetch past the repeat guard, and invalid is the value
    /// before NextFrame runs.
    /// </summary>
    [Serializable]
    public enum ArenaState
    {
        invalid,
        fetchEnemy,
        fetchReward,
        normal,
    }

    /// <summary>
    /// Prefab handed to ArenaInfoListUI.Create when the full log list is opened.
    /// </summary>
    public GameObject preArenaInfoPanel_;
    /// <summary>
    /// Template cloned by AreaInfoListItemController.Create for each log row in the info bar.
    /// </summary>
    public GameObject preArenaInfoSimpleItem_;

    /// <summary>
    /// Placeholder slots for the info bar: a slot's parent becomes the row's parent and its local
    /// position the row's position, and a slot with no matching log only has its label cleared.
    /// </summary>
    public GameObject[] arenaInfoObjects_;
    public Transform playerLevelTrans;

    public Transform remindInfo_;
    public Transform arenaTitle_;
    public Transform iconTrans_;
    public Transform rankListBtnLabel_;

    /// <summary>
    /// Played forward when a reward is shown and reverted when it is claimed; rewardSound_ volume
    /// and pitch are set to 1 or 0 at the same moments, so the button is silent while no reward is
    /// waiting.
    /// </summary>
    public RobBtnAnimation rewardBtnAnim_;
    public UIButtonSound rewardSound_;
    public Transform rewardBtnLabel_;
    public Transform rewardCoinTxt_;
    public Transform rewardMoneyTxt_;
    public GameObject rewardMoneyObj_;
    public Transform rewardReputeTxt_;

    public Transform noRewardInfoLabel_;
    public Transform lastRankLabel_;
    public Transform rankTxt_;
    public Transform nameTxt_;
    public Transform lastRankTxt_;


    public GameObject rewardBar_;
    public GameObject noRewardBar_;

    /// <summary>
    /// Grid holding one ArenaEnemyItemController per enemy; RefreshRankList fills it and calls
    /// Reposition.
    /// </summary>
    public UIGrid enemyContainer_;

    public UILabel buyBtnLabel_;
    public Transform closeButtonTrans;

    /// <summary>
    /// Used by GetRankStr with the localized rank word first and the number second, e.g. the word,
    /// a colon and 37.
    /// </summary>
    private const string RANK_FORMAT = "{0}: {1}";

    /// <summary>
    /// Set in NextFrame; until then Update does nothing and OnClose is ignored.
    /// </summary>
    private bool isStart = false;

    private static int kInterval_ = 110;
    private static string kWordSplit_ = "_";

    /// <summary>
    /// Enemies currently shown, sorted by Array.Sort through ArenaRankData's own ordering; null
    /// entries may occur and are skipped when rows are built.
    /// </summary>
    private ArenaRankData[] rankArray_;
    /// <summary>
    /// Starts at invalid so the first SetState(fetchEnemy) from NextFrame gets past the repeat
    /// guard.
    /// </summary>
    private ArenaState state_ = ArenaState.invalid; 

    private List<ArenaEnemyItemController> enemyList_ = new List<ArenaEnemyItemController>();
    /// <summary>
    /// Enemy picked in OnStartBattle, kept across the confirmation dialog for OnConfirmStartBattle
    /// and read again in OnStartReplay for the log's target name and id.
    /// </summary>
    private ArenaRankData prepareToAttack_;
    /// <summary>
    /// Rows currently in the info bar, destroyed and rebuilt on every RefreshArenaInfoBar.
    /// </summary>
    private List<AreaInfoListItemController> infoBarItemControllers_ = new List<AreaInfoListItemController>();

    /// <summary>
    /// Key handed to UIMoneyConfirmController when confirming a battle purchase.
    /// </summary>
    private const string MONEY_NOTIFY_KEY = "Arena";
    private Vector3 rewardBtnOriginPos_;
    /// <summary>
    /// Minimum gap, in GameManager time units, between automatic fetches, measured both from
    /// ArenaManager's last fetch time and from fetchFailTime_.
    /// </summary>
    static private int REFRESH_INTERVAL = 30;
    /// <summary>
    /// Time of the last failed enemy fetch; 0 means none yet, so that half of Update's check passes
    /// for any current time above 30.
    /// </summary>
    private long fetchFailTime_ = 0;

    /// <summary>
    /// Instantiates the arena panel prefab from Resources and returns the ArenaController on its
    /// root object.
    /// </summary>
    public static ArenaController Create()
    {
        GameObject obj = Instantiate(Resources.Load("GUI/Warfare/ArenaPanel")) as GameObject;
        return obj.GetComponent<ArenaController>();       
    }

    /// <summary>
    /// Looks up key in LanguageManager and writes the localized text into the label under label.
    /// </summary>
    private void SetLabelText(string key, Transform label)
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
    }

    /// <summary>
    /// Fills static texts, player name, icon, level and the cached rank. The remind line and reward
    /// bar stay hidden until a fetch supplies battle times and reward data.
    /// </summary>
    public override void Start()
    {
        base.Start();

        NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetLevel().ToString(), playerLevelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
        SetLabelText("dialog_arena_title", arenaTitle_);
        SetLabelText("arena_last_rank", lastRankLabel_);
        SetLabelText("arena_rank_list", rankListBtnLabel_);
        SetLabelText("arena_no_reward_info", noRewardInfoLabel_);
        SetLabelText("arena_reward_btn", rewardBtnLabel_);
        remindInfo_.gameObject.SetActive(false);

        buyBtnLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_buy");

        NameIconHelper.GetInstance().SetName(PlayerInfo.GetInstance().GetUserName(), PlayerInfo.GetInstance().GetNobilityLevel(), nameTxt_, false);
        NameIconHelper.GetInstance().SetIcon(PlayerInfo.GetInstance().GetIcon(), iconTrans_, false);

        NGUITools.SetActive(rewardBar_, false);

        // A cached rank of 0 shows as 10000+ through GetRankStr; OnReceiveEnemies later replaces
        // it with the server's rank.
        int rank = PlayerInfo.GetInstance().GetRank();
        NGUIUtility.SetLabelText(GetRankStr(rank), rankTxt_);
    }
    
    /// <summary>
    /// Starts the first enemy fetch, then enables Update's timed refresh and OnClose.
    /// </summary>
    public override void NextFrame()
    {
        SetState(ArenaState.fetchEnemy);
        isStart = true;
    }

    public virtual void Update()
    {
        if (isStart == false) return;

        // Once 30 time units pass since the manager's last enemy fetch, this asks for fetchEnemy
        // every frame. SetState ignores a repeat of the current state, so it only re-runs after
        // the state has moved on.
        // After a failed fetch the next automatic one also waits REFRESH_INTERVAL; the refresh
        // button asks again at once.
        long now = GameManager.GetInstance().GetCurrentTime();
        // Example: last fetch at 100, no failure, now 131: both 31 and 131 exceed 30, so
        // fetchEnemy is requested; at now 130 the first difference is exactly 30 and nothing
        // happens.
        if(now - ArenaManager.GetInstance().GetLastFetchEnemyTime() > REFRESH_INTERVAL && now - fetchFailTime_ > REFRESH_INTERVAL)
            SetState(ArenaState.fetchEnemy);
    }
    /////////////////////////////////////////////////////////
    // Control

    public virtual void SetState(ArenaState state)
    {
        // Repeat guard: while a fetch is in flight the state is fetchEnemy, so neither Update nor
        // the refresh button can send a second one.
        if(state_ == state) return;

        state_ = state;
        SocketNetCommand cmd = null;
        switch(state_)
        {
        case ArenaState.fetchEnemy:
            // When ArenaManager allows a refresh, the server is asked and OnReceiveEnemies or
            // OnFetchEnemiesFail completes the transition; otherwise the cached enemies, rank,
            // battle count, logs and reward are shown with no request.
            if (ArenaManager.GetInstance().IsRequestRefresh())
            {
                SendFetchEnemiesRequest();
            }
            else
            {
                rankArray_ = ArenaManager.GetInstance().GetArenaEnemies();
                // Sorted the same way as in OnReceiveEnemies, so cached and fresh lists come out
                // in the same order.
                Array.Sort(rankArray_);
                int rank = PlayerInfo.GetInstance().GetRank();
                NGUIUtility.SetLabelText(GetRankStr(rank), rankTxt_);
                remindInfo_.gameObject.SetActive(true);
                string remindStr = string.Format(LanguageManager.GetInstance().GetText("arena_remind_info"), ArenaManager.GetInstance().GetBattleTimes());
                NGUIUtility.SetLabelText(remindStr, remindInfo_);
                RefreshRankList();
                RefreshArenaInfoBar();

                // OnQueryReward ends in SetState(normal) on both of its branches, which clears the
                // way for the next fetchEnemy.
                OnQueryReward(ArenaManager.GetInstance().GetRewardJson());
            }
            break;
        }
    }

    /// <summary>
    /// The price depends on how many battles were already bought; money is checked before the count
    /// limit, and only after confirmation does BuyCountCallback send the request.
    /// </summary>
    public virtual void OnBuyCount()
    {
        int buyMoney = GlobalConfigManager.GetBuyArenaMoney(PlayerInfo.GetInstance().GetBuyArenaCount());
        if (!PlayerInfo.GetInstance().IsMoneyEnough(buyMoney))
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
            return;
        }
        // Refused once current battle times reach MaxPillageTimesOfArena: with a cap of 5 and 5
        // battles left, no purchase is offered.
        if(ArenaManager.GetInstance().GetBattleTimes() >= GlobalConfigManager.MaxPillageTimesOfArena)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_buy_arena_count_limit_notify"));
            return;
        }
        UIMoneyConfirmController.Create(MONEY_NOTIFY_KEY, BuyCountCallback, null,
        	string.Format(LanguageManager.GetInstance().
        	GetText("dialog_buy_arena_count_notify"),
        	buyMoney));        
    }

    /// <summary>
    /// Called from the money confirmation; BuyCountSuccess runs on the reply and no failure handler
    /// is attached.
    /// </summary>
    public virtual void BuyCountCallback()
    {
        SocketNetCommand cmd = new SocketNetCommand((short)SocketProtocal.ARENA_BUY_BATTLE_TIMES, new ArenaCallable<JsonValue>(BuyCountSuccess));
        SocketManager.GetInstance().Send(cmd);
    }

    /// <summary>
    /// Applies the currency change, takes battleTimes from the reply and shows it, then raises the
    /// bought count so the next OnBuyCount quotes the next price.
    /// </summary>
    public virtual void BuyCountSuccess(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        ArenaManager.GetInstance().SetBattleTimes(jsonData.Get("battleTimes").GetInt());
        remindInfo_.gameObject.SetActive(true);
        string remindStr = string.Format(LanguageManager.GetInstance().GetText("arena_remind_info"), ArenaManager.GetInstance().GetBattleTimes());
        NGUIUtility.SetLabelText(remindStr, remindInfo_);

        PlayerInfo.GetInstance().IncBuyArenaCount();
    }


    /// <summary>
    /// Sends ArenaManager's last fetch time as lastLogTime; the reply goes to OnReceiveEnemies and
    /// a failure to OnFetchEnemiesFail.
    /// </summary>
    public virtual void SendFetchEnemiesRequest()
    {
        SocketNetCommand cmd = new SocketNetCommand((short)SocketProtocal.ARENNA_QUERY, new ArenaCallable<JsonValue>(OnReceiveEnemies), new ArenaCallable<JsonValue>(OnFetchEnemiesFail));
        cmd.AddField("lastLogTime", ArenaManager.GetInstance().GetLastFetchEnemyTime());
        SocketManager.GetInstance().Send(cmd);
    }

    /// <summary>
    /// Rank (0 if missing) goes to the label and PlayerInfo, enemies are loaded through
    /// ArenaManager with that rank and sorted, then battle times, reward and logs are applied.
    /// OnQueryReward sets normal before OnReceiveArenaInfos may set fetchReward, so a reply with
    /// new logs ends in fetchReward.
    /// </summary>
    public virtual void OnReceiveEnemies(JsonValue json)
    {
        int rank = JsonUtility.GetInt(json, "rank", 0);
        NGUIUtility.SetLabelText(GetRankStr(rank), rankTxt_);
        PlayerInfo.GetInstance().SetRank(rank);
        rankArray_ = ArenaManager.GetInstance().LoadArenaEnemies(json.Get("ranks"), rank);
        Array.Sort(rankArray_);
        RefreshRankList();

        ArenaManager.GetInstance().SetBattleTimes(json.Get("battleTimes").GetInt());
        remindInfo_.gameObject.SetActive(true);
        string remindStr = string.Format(LanguageManager.GetInstance().GetText("arena_remind_info"), ArenaManager.GetInstance().GetBattleTimes());
        NGUIUtility.SetLabelText(remindStr, remindInfo_);

        OnQueryReward(json.Get("reward"));
        OnReceiveArenaInfos(json.Get("arenaLogs"));
    }

    /// <summary>
    /// A null or JSON-null log list only redraws the bar from stored logs; new logs are first added
    /// to ArenaManager, and the move to fetchReward is only recorded.
    /// </summary>
    public virtual void OnReceiveArenaInfos(JsonValue json)
    {
        if(json == null || json.IsNull()) RefreshArenaInfoBar();
        else
        {
            ArenaManager.GetInstance().AddArenaInfos(json);
            RefreshArenaInfoBar();
            SetState(ArenaState.fetchReward);
        }
    }
    
    /// <summary>
    /// Stamping fetchFailTime_ makes Update wait REFRESH_INTERVAL before retrying, while leaving
    /// fetchEnemy lets OnRefreshEnemies retry at once.
    /// </summary>
    public virtual void OnFetchEnemiesFail(JsonValue json)
    {
        fetchFailTime_ = GameManager.GetInstance().GetCurrentTime();
        SetState(ArenaState.normal);
    }

    /// <summary>
    /// Moves to normal so later fetches get past SetState's repeat guard.
    /// </summary>
    public virtual void OnQueryRewardFail(JsonValue json)
    {
        SetState(ArenaState.normal);
    }

    /// <summary>
    /// Shows the pending reward or the no-reward bar and stores the reward JSON, or null, in
    /// ArenaManager, where the cached path in SetState reads it back through GetRewardJson.
    /// </summary>
    public virtual void OnQueryReward(JsonValue json)
    {
        if(json == null || json.IsNull())
        {
            noRewardBar_.SetActive(true);
            rewardBar_.SetActive(false);
            ArenaManager.GetInstance().SetRewardJson(null);
            SetState(ArenaState.normal);
        }
        else
        {
            // Missing fields read as 0: a reward without addMoney hides the money row, its label
            // still gets 0, and coins or repute show 0 rather than failing.
            int rank = JsonUtility.GetInt(json, "rank", 0);
            int addCoin = JsonUtility.GetInt(json, "addCoin", 0);
            int addRepute = JsonUtility.GetInt(json, "addRepute", 0);
            int addExp = JsonUtility.GetInt(json, "addExp", 0);
			int addMoney = JsonUtility.GetInt(json, "addMoney", 0);
            NGUIUtility.SetLabelText(addCoin + string.Empty, rewardCoinTxt_);
            if(addMoney > 0) rewardMoneyObj_.SetActive(true);
            else rewardMoneyObj_.SetActive(false);
            NGUIUtility.SetLabelText(addMoney + string.Empty, rewardMoneyTxt_);
            NGUIUtility.SetLabelText(addRepute + string.Empty, rewardReputeTxt_);
            NGUIUtility.SetLabelText(GetRankStr(rank), lastRankTxt_);

            ArenaManager.GetInstance().SetRewardJson(json);
            noRewardBar_.SetActive(false);
            rewardBar_.SetActive(true);

            // With a reward pending the button animation plays and its sound is turned on;
            // OnReward and OnRewardFail undo both.
            this.StartCoroutine(rewardBtnAnim_.PlayAnimation());
            rewardSound_.volume = 1;
            rewardSound_.pitch = 1;

            SetState(ArenaState.normal);
        }
    }

    /// <summary>
    /// Attacks the first row in enemyList_, which is the first non-null enemy in sorted order.
    /// </summary>
    public virtual void OnBattleFirst()
    {
        OnStartBattle(enemyList_[0]);
    }

    /// <summary>
    /// Reached from each enemy row's button and from OnBattleFirst. Without battle times a tip
    /// appears, a tap during a scene load is ignored, and otherwise the enemy is remembered and a
    /// confirmation dialog opens.
    /// </summary>
    public virtual void OnStartBattle(ArenaEnemyItemController enemyItem)
    {
        if (!ArenaManager.GetInstance().IsPermitArena())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_no_battle_times"));
            return;
        }

        if (HTSceneManager.GetInstance().IsLoadingScene()) return;
        
        prepareToAttack_ = enemyItem.GetEnemyData();

        GameObject confirmObj = UIConfirmController.CreateWithText(OnConfirmStartBattle, null, LanguageManager.GetInstance().GetText(GlobalConfig.GetDialogLocalName("confirmArena"))).gameObject;
        // Only while the guide is working is the dialog pushed onto the navigator stack.
        if(GuideManager.GetInstance().IsWorking())NavigatorManager.GetInstance().PushUI(confirmObj);
    }

    /// <summary>
    /// Hands the remembered enemy to ArenaEasierBattle as a real fight (isTry false); OnStartReplay
    /// runs only if the server accepts the attack.
    /// </summary>
    private void OnConfirmStartBattle()
    {
        ArenaEasierBattle.Create(prepareToAttack_, new ArenaCallable<JsonValue>(OnStartReplay), false);
    }

    /// <summary>
    /// Turns the attack reply into a local log record with the player as attacker, then loads the
    /// battle scene.
    /// </summary>
    private void OnStartReplay(JsonValue json)
    {
        int oldRank = PlayerInfo.GetInstance().GetRank();
        int newRank = oldRank;
        // Without a rank in the reply, newRank stays at oldRank and PlayerInfo is left unchanged.
        if (!json.Get("rank").IsNull())
        {
            PlayerInfo.GetInstance().SetRank(json.Get("rank").GetInt());
            newRank = json.Get("rank").GetInt();
        }
        // The log never shows a larger rank than the player had: oldRank 50 with a reply of 80
        // logs targetRank 50, while oldRank 0 (unranked) keeps the reply's rank.
        if(oldRank != 0 && oldRank < newRank)newRank = oldRank;
        ArenaManager.GetInstance().SetBattleTimes(json.Get("battleTimes").GetInt());

        // Uses the keys ArenaInfo.BaseInit reads, with the player's id as battleGpId, so the
        // record loads with isAttack_ true.
        JsonValue info = new JsonValue();
        info.Add("battleRank", oldRank);
        info.Add("targetRank", newRank);
        info.Add("battleName", PlayerInfo.GetInstance().GetUserName());
        info.Add("targetName", prepareToAttack_.name_);
        info.Add("battleGpId", PlayerInfo.GetInstance().GetUserId());
        info.Add("targetGpId", prepareToAttack_.id_);
        info.Add("log", json.Get("log"));
        info.Add("isWin", json.Get("isWin").GetInt());
        info.Add("createdAt", GameManager.GetInstance().GetCurrentTime());
        ArenaInfo arenaInfo = new ArenaInfo();
        // The id has to be in info before InitFromLocal, because BaseInit reads it there.
        info.Add("id", json.Get("id").GetLong());
        // InitFromLocal also stores the battle log through SaveLogToLocal, which saves
        // ArenaManager.
        arenaInfo.InitFromLocal(info);
        ArenaManager.GetInstance().AddArenaInfos(arenaInfo);

        if (!GuideManager.GetInstance().IsWorking()) SessionManager.GetInstance().SetPage(SessionManager.Page.Arena);
        BattleParams battleParams = new BattleParams(BattleSourceType.arena, json);
        BattlePlayerScene battleScene = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(battleScene);
        
        SocketManager.GetInstance().ClearAllTasks();
    }

    /// <summary>
    /// Rebuilds the info bar from ArenaManager's stored logs in reverse list order: with 5 slots
    /// and 3 logs, slot 0 gets infos[2], slot 1 infos[1], slot 2 infos[0], and slots 3 and 4 get
    /// empty labels.
    /// </summary>
    private void RefreshArenaInfoBar()
    {
        ArenaInfo[] infos = ArenaManager.GetInstance().GetArenaInfoList();

        foreach(AreaInfoListItemController controller in infoBarItemControllers_)
        {
            DestroyImmediate(controller.gameObject);
        }
        infoBarItemControllers_.Clear();

        for (int i = 0; i < arenaInfoObjects_.Length; i++)
        {
            if (i >= infos.Length)
            {
                NGUIUtility.SetLabelText(string.Empty, arenaInfoObjects_[i].transform);
                continue;
            }

            AreaInfoListItemController controller = 
                AreaInfoListItemController.Create(preArenaInfoSimpleItem_, infos[infos.Length-1-i], arenaInfoObjects_[i].transform.parent.gameObject);
            controller.transform.localPosition = arenaInfoObjects_[i].transform.localPosition;
            controller.transform.localScale = new Vector3(1,1,1);
            infoBarItemControllers_.Add(controller);
        }
    }

    /// <summary>
    /// Builds one row per non-null entry of rankArray_, each wired to OnStartBattle, then lays out
    /// the grid again.
    /// </summary>
    private void RefreshRankList()
    {       
        foreach (ArenaEnemyItemController controller in enemyList_)
        {
            // DestroyImmediate rather than Destroy, so the old rows are already gone when
            // enemyContainer_.Reposition lays out the grid's children.
            DestroyImmediate(controller.gameObject);
        }

        enemyList_.Clear();
        for (int i = 0; i < rankArray_.Length; i++)
        {
            if(rankArray_[i]==null)
            {
                continue;
            }
            ArenaEnemyItemController controller =
                ArenaEnemyItemController.Create(rankArray_[i], new ArenaCallable<ArenaEnemyItemController>(OnStartBattle), enemyContainer_.gameObject) as ArenaEnemyItemController;
            enemyList_.Add(controller);
        }

        enemyContainer_.Reposition();
    }

    /// <summary>
    /// Opens the full log list, or shows a tip when ArenaManager holds no logs.
    /// </summary>
    public virtual void OnMoreInfo()
    {
        if(ArenaManager.GetInstance().GetArenaInfoCount() == 0)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_no_battle_info"));
            return;
        }
        ArenaInfoListUI.Create(preArenaInfoPanel_);
    }

    /// <summary>
    /// A manual refresh goes through SetState, so it is ignored while a fetch is already in flight;
    /// when ArenaManager refuses a refresh, a localized tip appears instead.
    /// </summary>
    public virtual void OnRefreshEnemies()
    {
        if (ArenaManager.GetInstance().IsRequestRefresh())
        {
            SetState(ArenaState.fetchEnemy);
            return;
        }
        WeakTipController.Create(LanguageManager.GetInstance().GetText(GlobalConfig.GetDialogLocalName("refreshFast")));
    }

    public virtual void OnRank()
    {
        RankListController.Create();
    }

    /// <summary>
    /// Closing is blocked while ExecutionManager has a task and before NextFrame has run.
    /// </summary>
    public virtual void OnClose()
    {
        if (ExecutionManager.GetInstance().HasTask()) return;
        if (!isStart) return;
        End();
    }

    /// <summary>
    /// Claims the reward only when ArenaManager reports one pending and coins are not full;
    /// OnReward or OnRewardFail handles the reply.
    /// </summary>
    public virtual void OnRequstReward()
    {
        if(!ArenaManager.GetInstance().IsReward())return;
        if(PlayerInfo.GetInstance().IsCoinFull())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
            return;
        }
        SocketNetCommand cmd = new SocketNetCommand((short)SocketProtocal.ARENNA_FETCH, new ArenaCallable<JsonValue>(OnReward), new ArenaCallable<JsonValue>(OnRewardFail));
        cmd.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
        SocketManager.GetInstance().Send(cmd);
    }

    /// <summary>
    /// Puts the button and bars back to the no-reward look and drops the stored reward JSON, so the
    /// cached path shows no reward, then applies the currency in the reply.
    /// </summary>
    public virtual void OnReward(JsonValue json)
    {
        this.StartCoroutine(rewardBtnAnim_.PlayRevertAnimation());
        rewardSound_.volume = 0;
        rewardSound_.pitch = 0;

        ArenaManager.GetInstance().SetRewardJson(null);
        noRewardBar_.SetActive(true);
        rewardBar_.SetActive(false);

        NetUtility.ProcessCurrency(json, true);
    }

    /// <summary>
    /// Only status 10000 is handled: the reward is treated as gone and the screen reset as in
    /// OnReward, but without currency; any other status leaves the reward showing.
    /// </summary>
    public virtual void OnRewardFail(JsonValue json)
    {
        int statusCode = NetUtility.GetStatusCode(json);
        if(statusCode == 10000)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_no_reward_info"));
            noRewardBar_.SetActive(true);
            rewardBar_.SetActive(false);
            this.StartCoroutine(rewardBtnAnim_.PlayRevertAnimation());
            rewardSound_.volume = 0;
            rewardSound_.pitch = 0;

            ArenaManager.GetInstance().SetRewardJson(null);
        }
    }

    /// <summary>
    /// Example: rank 37 gives the localized rank word, a colon and 37; rank 0 gives the same word
    /// with 10000+.
    /// </summary>
    private string GetRankStr(int rank)
    {
        if(rank != 0) return string.Format(RANK_FORMAT, LanguageManager.GetInstance().GetText("basic_rank"), rank);
        else return string.Format(RANK_FORMAT, LanguageManager.GetInstance().GetText("basic_rank"), "10000+");
    }
}

/// <summary>
/// One-shot attack request: Create stores the target, callback and try flag and sends the attack
/// immediately.
/// </summary>
[Serializable]
public class ArenaEasierBattle
{
    private ArenaRankData prepareToAttack_;
    private JsonValue battleLog_;
    private bool isWin_ = false;
    private bool isTry_ = false;

    private Boo.Lang.ICallable startReplayCallback_;

    
    public static ArenaEasierBattle Create(ArenaRankData arenaRankData, Boo.Lang.ICallable callback, bool isTry)
    {
        ArenaEasierBattle battle = new ArenaEasierBattle();
        battle.Init(arenaRankData, callback, isTry);
        return battle;
    }

    /// <summary>
    /// Sending happens inside Init, so Create returns only after Send has been called.
    /// </summary>
    public virtual void Init(ArenaRankData arenaRankData, Boo.Lang.ICallable callback, bool isTry)
    {
        prepareToAttack_ = arenaRankData;
        isTry_ = isTry;
        startReplayCallback_ = callback;
        StartBattle();
    }

    private void StartBattle()
    {
        SocketNetCommand cmd = new SocketNetCommand((short)SocketProtocal.ARENNA_ATTACK, new ArenaCallable<JsonValue>(OnStartReplay), new ArenaCallable<JsonValue>(OnStartReplayFail));
        cmd.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
        cmd.AddField("targetGpId", prepareToAttack_.id_);
        // The isTry field is added only for trial attacks, and then always with value 1.
        if(isTry_)cmd.AddField("isTry", isTry_ ? 1 : 0);
        SocketManager.GetInstance().Send(cmd);
    }

    /// <summary>
    /// On success it applies currency, stores the day's arena count, runs TaskManager's pass, then
    /// hands the whole reply to the callback, which for ArenaController is OnStartReplay.
    /// </summary>
    private void OnStartReplay(JsonValue json)
    {
        NetUtility.ProcessCurrency(json);

        PlayerInfo.GetInstance().SetArenaTodayNum(json.Get("arenaTodayNum").GetInt());
        TaskManager.GetInstance().ProcessAllTask();
        startReplayCallback_.Call(new object[] { json });
    }

    /// <summary>
    /// Only status 1044 shows a tip; the callback is not called on failure, so no log is written
    /// and no scene loads.
    /// </summary>
    private void OnStartReplayFail(JsonValue json)
    {
        int code = json.Get("sc").GetInt();
        if (code == 1044)
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_stat_running"));
    }

    /// <summary>
    /// True when id starts with npc.
    /// </summary>
    private bool IsNpc(string id)
    {
        string prefix = id.Substring(0, 3);
        return prefix.Equals("npc");
    }
}

/// <summary>
/// One enemy row in the arena list; its battle button calls the owner back with the row itself, and
/// the owner reads the enemy through GetEnemyData.
/// </summary>
[Serializable]
public class ArenaEnemyItemController : ListItemController
{
    private const string GUI_PATH = "GUI/Warfare/ArenaEnemyItem";

    public Transform rankLabel_;
    public Transform levelTxt_;
    public Transform rankTxt_;
    public Transform battleBtnLabel_;
    public Transform nameTxt_;
    public Transform icon_;

    private ArenaRankData enemyData_;

    /// <summary>
    /// Instantiates the row prefab under parent, sets local z to -1 while keeping x and y, then
    /// binds the data and callback.
    /// </summary>
    public static ArenaEnemyItemController Create(ArenaRankData enemyData, Boo.Lang.ICallable callback, GameObject parent)
    {
        GameObject obj = Instantiate(Resources.Load(GUI_PATH)) as GameObject;
        NGUIUtility.SetParent(obj, parent);
        ArenaEnemyItemController controller;

        obj.transform.localPosition = new Vector3 (obj.transform.localPosition.x,obj.transform.localPosition.y,- 1);
        controller = obj.GetComponent(typeof(ArenaEnemyItemController)) as ArenaEnemyItemController;
        controller.Init(enemyData, callback);
    
        return controller;
    }

    /// <summary>
    /// With no callback the button does nothing.
    /// </summary>
    public virtual void OnBattle()
    {
        if(callback_ == null) return;
        callback_.Call(new object[] { this });
    }

    public virtual ArenaRankData GetEnemyData()
    {
        return enemyData_;
    }

    private void Init(ArenaRankData enemyData, Boo.Lang.ICallable callback)
    {
        enemyData_ = enemyData;
        callback_ = callback;
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("arena_info_attack"), battleBtnLabel_);
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        NameIconHelper helper = NameIconHelper.GetInstance();
        helper.SetName(enemyData_.name_, enemyData_.nobility_, nameTxt_, false);
        helper.SetIcon(enemyData_.icon_, icon_, false);
        NGUIUtility.SetLabelText(GetRankStr(enemyData_.rank_), rankTxt_);
        NGUIUtility.SetLabelText(enemyData_.level_ + string.Empty, levelTxt_);
    }

    /// <summary>
    /// Rank 0 shows as 9999+, unlike the panel's 10000+; any other rank shows as a plain number.
    /// </summary>
    private string GetRankStr(int rank)
    {
        if(rank != 0) return rank + string.Empty;
        else return "9999+";
    }

}
/// <summary>
/// One arena battle record: the battle fields describe the attacker and the target fields the
/// defender. isAttack_ says whether the current user attacked, and the role-aware getters pick the
/// player's or the opponent's values from it.
/// </summary>
[Serializable]
public class ArenaInfo : LogInfo
{
    public const string INFO_ID_KEY = "id";
    public const string BATTLE_RANK_KEY = "battleRank";
    public const string BATTLE_GPID_KEY = "battleGpId";
    public const string BATTLE_NAME_KEY = "battleName";
    public const string TARGET_RANK_KEY = "targetRank";
    public const string TARGET_GPID_KEY = "targetGpId";
    public const string TARGET_NAME_KEY = "targetName";

    public const string IS_WIN_KEY = "isWin";

    /// <summary>
    /// log carries the raw battle log in records built by OnStartReplay; battleLog holds what
    /// SaveLogToLocal stored and, together with hasLog, is what Save writes and Load reads.
    /// </summary>
    public const string LOG_KEY = "log";
    public const string LOG_FILE_KEY = "battleLog";
    public const string HAS_LOG_KEY = "hasLog";

    public const string CREATED_AT_KEY = "createdAt";

    /// <summary>
    /// In records built by OnStartReplay, battleRank is the attacker's rank before the fight and
    /// targetRank the rank logged after it.
    /// </summary>
    private int battleRank_;
    private string battleName_;
    private string battleId_;

    private string targetId_;
    private string targetName_;
    private int targetRank_;

    /// <summary>
    /// Greater than 0 means the attacker won; IsWin and IsWinForMe both read it that way.
    /// </summary>
    private int isWin_;


    /// <summary>
    /// Restores a record written by Save: hasLog above 0 means battleLog holds the stored log
    /// value.
    /// </summary>
    public virtual void Load(JsonValue infoJson)
    {
        BaseInit(infoJson);
        hasLog_ = infoJson.Get(HAS_LOG_KEY).GetInt() > 0 ? true : false;
        if(hasLog_) battleLog_ = infoJson.Get(LOG_FILE_KEY).GetString();
    }
    
    /// <summary>
    /// For records without a log: hasLog_ stays false, so Save writes hasLog 0 and no battleLog.
    /// </summary>
    public virtual void Init(JsonValue infoJson)
    {       
        BaseInit(infoJson);
        hasLog_ = false;
    }

    /// <summary>
    /// For a battle just fought: the raw log under log goes through SaveLogToLocal, which also sets
    /// hasLog_ and saves ArenaManager.
    /// </summary>
    public virtual void InitFromLocal(JsonValue infoJson)
    {
        BaseInit(infoJson);
        SaveLogToLocal(infoJson.Get(LOG_KEY));
    }

    /// <summary>
    /// isAttack_ is true only when the attacker id equals the current user's id, so the same record
    /// reads as an attack or a defence depending on who loads it.
    /// </summary>
    private void BaseInit(JsonValue infoJson)
    {
        battleRank_ = infoJson.Get(BATTLE_RANK_KEY).GetInt();
        battleId_ = infoJson.Get(BATTLE_GPID_KEY).GetString();
        battleName_ = infoJson.Get(BATTLE_NAME_KEY).GetString();

        targetRank_ = infoJson.Get(TARGET_RANK_KEY).GetInt();
        targetId_ = infoJson.Get(TARGET_GPID_KEY).GetString();
        targetName_ = infoJson.Get(TARGET_NAME_KEY).GetString();
        isWin_ = infoJson.Get(IS_WIN_KEY).GetInt();
        id_ = infoJson.Get(INFO_ID_KEY).GetLong();
        createdAt_ = infoJson.Get(CREATED_AT_KEY).GetLong();
        isAttack_ = false;

        if (battleId_.Equals(PlayerInfo.GetInstance().GetUserId())) isAttack_ = true;
    }


    /// <summary>
    /// Writes the keys Load reads back, so Save then Load restores a record; the raw log key is not
    /// written, only the stored battleLog when hasLog_ is set.
    /// </summary>
    public virtual JsonValue Save()
    {
        JsonValue info = new JsonValue();
        info.Add(BATTLE_RANK_KEY, battleRank_);
        info.Add(TARGET_RANK_KEY, targetRank_);
        info.Add(BATTLE_GPID_KEY, battleId_);
        info.Add(TARGET_GPID_KEY, targetId_);
        info.Add(TARGET_NAME_KEY, targetName_);
        info.Add(BATTLE_NAME_KEY, battleName_);
        info.Add(HAS_LOG_KEY, hasLog_ ? 1 : 0);
        if(hasLog_) info.Add(LOG_FILE_KEY, battleLog_);
        info.Add(IS_WIN_KEY, isWin_);
        info.Add(INFO_ID_KEY, id_);
        info.Add(CREATED_AT_KEY, createdAt_);

        return info;
    }
    
    /// <summary>
    /// hasLog_ is set even for a null log, in which case battleLog_ is empty; otherwise it holds
    /// HTUtility's result. ArenaManager is saved in both cases.
    /// </summary>
    public override void SaveLogToLocal(JsonValue logJson)
    {
        hasLog_ = true;

        if(logJson == null || logJson.IsNull()) 
        {
            battleLog_ = string.Empty;
            ArenaManager.GetInstance().Save();
        }
        else 
        {
            battleLog_ = HTUtility.SaveBattleLogToLocal(logJson);
            ArenaManager.GetInstance().Save();
        }
    }

    /// <summary>
    /// Fills the localized attack or defend pattern with the opponent's name, the win or fail word
    /// from the player's side, the player's rank and then the opponent's rank. As defender with
    /// battleRank_ 12 and targetRank_ 40, the third argument is 40 and the fourth is 12.
    /// </summary>
    public override string ToString()
    {
        string battleStr = null;
        string winStr = LanguageManager.GetInstance().GetText(GlobalConfig.GetBasicLocal("success"));
        int rankTaget = battleRank_;
        int battleRank = targetRank_;
        string battleName = targetName_;

        if(isAttack_)
        {
            battleStr = LanguageManager.GetInstance().GetText(GlobalConfig.GetDialogLocalName("arenaAttack"));
            if(isWin_ == 0) winStr = LanguageManager.GetInstance().GetText(GlobalConfig.GetBasicLocal("fail"));
        }
        else
        {
            battleStr = LanguageManager.GetInstance().GetText(GlobalConfig.GetDialogLocalName("arenaDefend"));
            if(isWin_ != 0) winStr = LanguageManager.GetInstance().GetText(GlobalConfig.GetBasicLocal("fail"));
            rankTaget = targetRank_;
            battleRank = battleRank_;
            battleName = battleName_;
        }     
        
        return string.Format(battleStr, battleName, winStr, rankTaget, battleRank);
    }

    /// <summary>
    /// The rank shown as last is battleRank_ for the attacker and targetRank_ for the defender; 0
    /// or less reads as 10000+.
    /// </summary>
    public virtual string GetLastRankStr()
    {
        int rank = targetRank_;
        if(isAttack_)rank = battleRank_;
        return rank > 0 ? rank.ToString() : "10000+";
    }

    /// <summary>
    /// Opposite pairing to GetLastRankStr: targetRank_ for the attacker, battleRank_ for the
    /// defender.
    /// </summary>
    public virtual string GetFinalRankStr()
    {
        int rank = battleRank_;
        if(isAttack_)rank = targetRank_;
        return rank > 0 ? rank.ToString() : "10000+";
    }

    /// <summary>
    /// Numeric forms of the two rank strings; a rank of 0 or less comes back as 10002 in place of
    /// the 10000+ text.
    /// </summary>
    public virtual int GetLastRank()
    {
        int rank = targetRank_;
        if(isAttack_)rank = battleRank_;
        return rank > 0 ? rank : 10002;
    }

    public virtual int GetFinalRank()
    {
        int rank = battleRank_;
        if(isAttack_)rank = targetRank_;
        return rank > 0 ? rank : 10002;
    }

    public virtual string GetTargetRank()
    {   
        return targetRank_.ToString();
    }

    public virtual string GetAttackId()
    {
        return battleId_;
    }

    public virtual string GetDefendId()
    {
        return targetId_;
    }
    
    public virtual string GetAttackName()
    {
        return battleName_;
    }

    public virtual string GetDefendName()
    {
        return targetName_;
    }

    public override bool IsAttack()
    {
        return isAttack_;
    }

    public virtual string GetEnemyName()
    {
        return isAttack_ ? targetName_ : battleName_;
    }

    public virtual string GetEnemyId()
    {
        return isAttack_ ? targetId_ : battleId_;
    }

    /// <summary>
    /// isWin_ is stored from the attacker's side, so a defender counts as winning when it is 0 or
    /// less.
    /// </summary>
    public override bool IsWinForMe()
    {
        if(isAttack_) return isWin_ > 0;
        else return isWin_ <= 0;
    }


    public virtual bool IsWin()
    {
        return isWin_ > 0;
    }
}

/// <summary>
/// Adapts a typed Action to Boo's ICallable: Call passes args[0] cast with as, so a missing, null
/// or wrong-typed argument reaches the action as null, and Call always returns null.
/// </summary>
internal sealed class ArenaCallable<T> : Boo.Lang.ICallable where T : class
{
    private readonly Action<T> action_;

    public ArenaCallable(Action<T> action)
    {
        action_ = action;
    }

    public object Call(object[] args)
    {
        T arg = (args != null && args.Length > 0) ? args[0] as T : null;
        action_(arg);
        return null;
    }
}
