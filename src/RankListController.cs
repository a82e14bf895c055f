/*
 * Runs the arena ranking dialog. Create loads the panel from Resources and calls Init, which sets
 * the labels, hides the three podium rows and requests the first RankNumCount ranks from the
 * server. OnFetchRanks puts entries 0 to 2 on the podium and creates list rows for the rest. A
 * row's click callback checks physical power, asks for confirmation, runs ArenaEasierBattle and
 * loads the battle scene. A row's hide callback runs a test battle shown by
 * BattleSweepTestController.
 */
using System;
using System.Collections.Generic;

using Boo.Lang;

using UnityEngine;

/// <summary>
/// Rank list controller.
/// 竞技场排行
/// </summary>
[System.Serializable]
public class RankListController : UIRootComponent
{
    public UIGrid container_;
    public Transform title_;                // 标题
    public Transform closeButtonTrans;

    // Programmatic Create use
    public GameObject preRankListItem;      // 预排行模板

    // 金银铜冠军位置
    public ArenaRankListItemController[] podiumRankListItems;

    [NonSerialized]
    static string kSplitStr = ".";

    /// <summary>
    /// Holds only the rows created under the grid, not the podium rows; it is cleared each time a
    /// rank response arrives.
    /// </summary>
    private System.Collections.Generic.List<ArenaRankListItemController> rankInfoList_;    // 排行信息列表
    /// <summary>
    /// Set by OnPlayForFun before the confirm dialog opens, and read by OnConfirmStartBattle once
    /// the player confirms.
    /// </summary>
    private ArenaRankData prepareToAttack_;                     // 准备要挑战的对象

    /// <summary>
    /// 把方法包装成回调
    /// </summary>
    private sealed class Callable<T> : ICallable
    {
        private readonly Action<T> action_;

        public Callable(Action<T> action)
        {
            action_ = action;
        }

        public object Call(object[] args)
        {
            // Passes the first argument cast to T, or default(T) when there are no arguments. For
            // example, OnHide passes the row, which reaches OnPlayForTest typed as
            // ArenaRankListItemController.
            action_((args != null && args.Length > 0) ? (T)args[0] : default(T));
            return null;
        }
    }

    public RankListController()
    {
        rankInfoList_ = new System.Collections.Generic.List<ArenaRankListItemController>();
    }

    public static RankListController Create()
    {
        GameObject rankListObj = (GameObject)GameObject.Instantiate(Resources.Load("GUI/Warfare/RankListPanel"));        
        RankListController controller = rankListObj.GetComponent<RankListController>();

        controller.Init();

        return controller;
    }

    public virtual void Init () 
    {
        // 刷新显示文本
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_arena_rank_title"), title_);        
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);

        // 关闭冠亚军
        for (int i = 0; i < 3; ++i)
            podiumRankListItems[i].gameObject.SetActive(false);

        // The server reply arrives through a Callable<JsonValue>, so OnFetchRanks receives the
        // response JSON as its first argument.
        SocketNetCommand snCommand = new SocketNetCommand(NetProtocol.ON_FETCH_RANKS, new Callable<JsonValue>(OnFetchRanks));
        snCommand.AddField("start", 0);
        snCommand.AddField("num", GlobalConfigManager.RankNumCount);
        SocketManager.GetInstance().Send(snCommand);
    }

    /// <summary>
    /// Raises the fetch ranks event.
    /// 获取排行返回
    /// </summary>
    /// <param name="json">JSON.</param>
    private void OnFetchRanks(JsonValue json)
    {
        JsonValue rankJson = json.Get("infos");
        rankInfoList_.Clear();

        // 加载冠军信息
        for (int i = 0; i < 3; ++i)
        {
            // Null entries among the first three leave their podium row hidden.
            JsonValue tempRankJson = rankJson.Get(i);
            if (tempRankJson.IsNull())
                continue;

            podiumRankListItems[i].gameObject.SetActive(true);

            ArenaRankData rankData = new ArenaRankData();
            rankData.Init(tempRankJson);
            // Podium rows already exist in the panel, so they are initialized in place rather than
            // created from the prefab.
            podiumRankListItems[i].Init(rankData, new Callable<ArenaRankListItemController>(OnPlayForFun));

            // 绑定回调事件
            podiumRankListItems[i].SetHideCallback(new Callable<ArenaRankListItemController>(OnPlayForTest));
        }

        // 加载排名
        for (int i = 3; i < rankJson.GetLength(); ++i)
        {
            // Entries from index 3 onward each become a new row parented under the grid.
            JsonValue tempRankJson = rankJson.Get(i);
            if (tempRankJson.IsNull())
                continue;

            ArenaRankData rankData = new ArenaRankData();
            rankData.Init(tempRankJson);

            ArenaRankListItemController rankItem = ArenaRankListItemController.Create(preRankListItem, rankData, new Callable<ArenaRankListItemController>(OnPlayForFun), container_.gameObject);
            rankInfoList_.Add(rankItem);

            // 绑定回调事件
            rankItem.SetHideCallback(new Callable<ArenaRankListItemController>(OnPlayForTest));
        }
        
        // 重置写标位置
        container_.Reposition();
    }
    
    //挑战
    public virtual void OnPlayForFun(ArenaRankListItemController rankItem)
    {
        // 是否体力值不足以开启挑战
        if (!PlayerInfo.GetInstance().IsPhysicalPowerEnough(GlobalConfigManager.PhysicalPowerOfArenaTryBattle))
        {
            // When power is too low, this opens the buy-power dialog and starts no challenge.
            NetUtility.ShowBuyPhysicalPowerDialog();
            return;
        }

        // Clicks are ignored while a scene is loading.
        if (HTSceneManager.GetInstance().IsLoadingScene())
            return;

        // The target is stored here because the confirm callback receives no row.
        prepareToAttack_ = rankItem.GetRankData();

        // 扣除体力
        string intro = string.Format(LanguageManager.GetInstance().GetText("dialog_confirmPlay"), GlobalConfigManager.PhysicalPowerOfArenaTryBattle);
        // The localized template is filled with the power cost. The confirm lambda ignores its
        // argument and starts the battle against prepareToAttack_.
        UIConfirmController.CreateWithText(new Callable<object>(arg => OnConfirmStartBattle()), null, intro);
    }
    
    public virtual void OnPlayForTest(ArenaRankListItemController rankItem)
    {
        // 是否体力值不足以开启挑战
        if (!PlayerInfo.GetInstance().IsPhysicalPowerEnough(GlobalConfigManager.PhysicalPowerOfArenaTryBattle))
        {
            NetUtility.ShowBuyPhysicalPowerDialog();
            return;
        }
        // The test path skips the scene-loading check and the confirm dialog, and the result goes
        // to OnTestReplay.
        ArenaEasierBattle.Create(rankItem.GetRankData(), new Callable<JsonValue>(OnTestReplay), true);
    }
    
    private void OnTestReplay(JsonValue json)
    {
        BattleSweepTestController.Create(json, true);          
    }
    
    // 开始扫荡战报
    private void OnConfirmStartBattle()
    {
        // The battle result JSON is delivered to OnStartReplay.
        ArenaEasierBattle arenaBattel = ArenaEasierBattle.Create(prepareToAttack_, new Callable<JsonValue>(OnStartReplay), true);
    }
    
    private void OnStartReplay(JsonValue json)
    {
        // "rank" is optional in the response, but "pp" is read without a check.
        if (!json.Get("rank").IsNull())
            PlayerInfo.GetInstance().SetRank(json.Get("rank").GetInt());
        PlayerInfo.GetInstance().SetPhysicalPower(json.Get("pp").GetInt());
        
        //用于首次教学
        if (!GuideManager.GetInstance().IsWorking())
        {
            // The page is changed only when no guide is running, so a guided first battle keeps
            // its own flow.
            SessionManager.GetInstance().SetPage(SessionManager.Page.Rob);
        }
        
        // The same response JSON becomes the battle report, so it must also contain "isWin".
        BattleParams battleParams = new BattleParams(BattleSourceType.arena, json );
        BattlePlayerScene battleScene = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(battleScene);
    }
    
    /// <summary>
    /// Closes the dialog through EndWithMask.
    /// </summary>
    public virtual void OnConfirm()
    {
        // 返回
        EndWithMask();
    }
}
