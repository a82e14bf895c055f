/*
 * Shows one raid log entry as a list row and runs the revenge flow that starts from it. Create
 * clones the row prefab under a parent and calls Init, which stores the log and fills the row's
 * labels, result sprite, star prefab and time. A revenge press passes through a chain of checks:
 * OnRevenage handles the shield confirmation, OnCheckRevenageRob offers a paid speed-up when no
 * raid is permitted, and OnSpeedUpForRevenage sends that speed-up request. Both paths end in
 * OnRequestRevenage, whose success handler records a new log, marks this one as revenged, saves,
 * and loads the battle scene. Replay is handed to LogReplayHelper.
 */
using System;
using UnityEngine;

[Serializable]
public class RobInfoItemController : MonoBehaviour {
    public RobInfoItemController() { }

    /// <summary>
    /// Optional: Init refreshes it only when assigned.
    /// </summary>
    public ImageWordsShift wordsShift;
    public RobLogView robLogView;
    public GameObject resultRobSuccess;
    public GameObject resultRobFail;
    public GameObject resultDefendSuccess;
    public GameObject resultDefendFail;
    public GameObject resultStarPoint;
    public UILabel replayBtnLabel;
    public GameObject replayBtnObj;
    public UILabel revenageBtnLabel;
    public GameObject revenageBtnObj;
    public UILabel timeLabel;

    /// <summary>
    /// Set by Init, and read by every button handler, so Init must run before any button can fire.
    /// </summary>
    private RobLogInfo robLogInfo_;

    public static RobInfoItemController Create(GameObject preItemObj, RobLogInfo robLogInfo, GameObject parent) {
        GameObject itemObj = (GameObject)UnityEngine.Object.Instantiate(preItemObj);
        NGUIUtility.SetParent(itemObj, parent);
        Vector3 itemPos = itemObj.transform.localPosition;
        itemPos.z = -1; // RobInfoItemController must be front of the RobInfoListController
        itemObj.transform.localPosition = itemPos;
        // The prefab must carry this component; Init runs before the controller is returned, so
        // callers get a filled row.
        RobInfoItemController itemController = itemObj.GetComponent<RobInfoItemController>();
        itemController.Init(robLogInfo);
        return itemController;
    }

    public virtual void Init(RobLogInfo robLogInfo) {
        this.robLogInfo_ = robLogInfo;
        RefreshContent();

        // Runs after RefreshContent has set the label texts.
        if (wordsShift != null) wordsShift.Refresh();
    }

    public virtual void OnReplay() {
        LogReplayHelper logReplayHelper = new LogReplayHelper(robLogInfo_, true);
        logReplayHelper.OnReplay();
    }

    public virtual void OnRevenage() {
        // Presses are ignored while any scene is loading.
        if (HTSceneManager.GetInstance().IsLoadingScene()) return;
        
        var currentTime = GameManager.GetInstance().GetCurrentTime();
        // While the current time is before the player's shield end time, a confirmation dialog is
        // shown first. Its confirm continues into OnCheckRevenageRob, and its null cancel callback
        // leaves the flow stopped.
        if (currentTime < PlayerInfo.GetInstance().GetShiledTime()) {
            UIConfirmController.CreateWithText(OnCheckRevenageRob, null, LanguageManager.GetInstance().GetText("dialog_rob_shield_finish"));
            return;
        }
        OnCheckRevenageRob();
    }

    public virtual void OnCheckRevenageRob() {
        // When RobManager permits no raid, the player is offered a speed-up. Its diamond price
        // comes from how many speed-ups were bought before, and it fills the text's {0} slot: if
        // the config returns 30 for the current count, the dialog shows 30.
        if (!RobManager.GetInstance().IsPermitRob()) {
            string textShow = LanguageManager.GetInstance().GetText("dialog_rob_revenage_no_time");
            int speedUpDiamond = GlobalConfigManager.GetSpeedUpOfPillageDiamond(PlayerInfo.GetInstance().GetSpeedUpOfPillageCount());
            textShow = String.Format(textShow, speedUpDiamond);
            UIConfirmController.CreateWithText(OnSpeedUpForRevenage, null, textShow);
            return;
        }

        OnRequestRevenage();
    }
    
    public virtual void OnSpeedUpForRevenage() {
        // The price is recomputed from the same count as in the dialog. If the player lacks the
        // diamonds, only a tip is shown and no request is sent.
        int speedUpDiamond = GlobalConfigManager.GetSpeedUpOfPillageDiamond(PlayerInfo.GetInstance().GetSpeedUpOfPillageCount());
        if (!PlayerInfo.GetInstance().IsMoneyEnough(speedUpDiamond)) {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
            return;
        }
        
        SocketNetCommand netCommand = new SocketNetCommand(NetProtocol.ON_ROB_SPEEDUP, OnSpeedupRobSuccess, OnSpeedupRobFail);
        netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
        SocketManager.GetInstance().Send(netCommand);   
    }

    /// <summary>
    /// The server's currency, available count and recover time are applied before the revenge
    /// request is sent. The speed-up count rises afterwards, so the next dialog quotes the price
    /// for the following count.
    /// </summary>
    public virtual void OnSpeedupRobSuccess(JsonValue json) {
        NetUtility.ProcessCurrency(json, true);
        
        
        RobManager.GetInstance().SetAvailableCount(json.Get("availableCount").GetInt());
        RobManager.GetInstance().SetRecoverTime(json.Get("recoverTime").GetLong());
        OnRequestRevenage();
        PlayerInfo.GetInstance().IncSpeedUpOfPillageCount();
    }
    
    /// <summary>
    /// The same not-enough-money tip is shown whatever the response holds.
    /// </summary>
    public virtual void OnSpeedupRobFail(JsonValue json) {
         WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
    }
    
    public virtual void OnRequestRevenage() {
        SocketNetCommand netCommand = new SocketNetCommand(NetProtocol.ON_ROB, OnRevenageSuccess, OnRevenageFail);
        netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
        // The target is the enemy side of the stored log, and the request carries isRevenge = 1.
        netCommand.AddField("targetGpId", robLogInfo_.GetEnemy().GetUserId());
        netCommand.AddField("isRevenge", 1);

        SocketManager.GetInstance().Send(netCommand);
    }

    /// <summary>
    /// The server response is reused as a log record: createdAt is set to the local current time
    /// and lossCoin to the coin gained, so RobLogInfo can parse it like any other record.
    /// </summary>
    public virtual void OnRevenageSuccess(JsonValue json) {
        int addCoin = json.Get("addCoin").GetInt();
        PlayerInfo.GetInstance().AddCoin(addCoin);

        RobManager.GetInstance().SetAvailableCount(json.Get("availableCount").GetInt());
        RobManager.GetInstance().SetRecoverTime(json.Get("recoverTime").GetLong());

        json.Add(RobLogInfo.CREATED_AT_KEY, GameManager.GetInstance().GetCurrentTime());
        json.Add(RobLogInfo.LOSS_COIN_KEY, addCoin);
        JsonValue sailorTokens = JsonValue.Array();
        RewardInfo rewardInfo = new RewardInfo();
        rewardInfo.Init(json);
        // Sailor-token rewards are stored under the id key using the sailor's icon, because
        // RobLogInfo.BaseJsonInit resolves tokens by icon. The key is added only when the reward
        // has extra items.
        if (rewardInfo.HasExtraItems()) {
            foreach (KnapsackItem item in rewardInfo.GetItems()) {
                if (item.IsSailorToken()) {
                    JsonValue tokenJsonValue = new JsonValue();
                    tokenJsonValue.Add(RobLogInfo.INFO_ID_KEY, item.GetSailor().GetIcon());
                    sailorTokens.Add(tokenJsonValue);
                }
            }
            json.Add(RobLogInfo.SAILOR_TOKEN_KEY, sailorTokens);
        }

        // My own player is passed as the battle player, so the new record parses as an attack.
        // InitFromLocal also stores the response's battle log.
        RobLogInfo newRobLogInfo = new RobLogInfo();
        newRobLogInfo.InitFromLocal(RobManager.GetInstance().GetMyRobPlayerInfo(), robLogInfo_.GetEnemy(), json);
        RobManager.GetInstance().AddRobLogInfo(newRobLogInfo);

        // Marking this defence log as revenged before saving makes a rebuilt row hide its revenge
        // button.
        robLogInfo_.SetIsRevenage(true);
        RobManager.GetInstance().Save();
        // The page is switched to the raid page only when no guide is running.
        if (!GuideManager.GetInstance().IsWorking()) SessionManager.GetInstance().SetPage(SessionManager.Page.Rob);
        
        PlayerInfo.GetInstance().ResetShieldTime();

        // The battle scene is built from the same response JSON.
        BattleParams battleParams = new BattleParams(BattleSourceType.rob, json);
        BattlePlayerScene battlePlayerScene = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(battlePlayerScene);
    }

    public virtual void OnRevenageFail(JsonValue json) {
        // Each recognised status code maps to a localized tip. For 1040 the local available count
        // is also set to 0. Any other code shows nothing.
        int errCode = NetUtility.GetStatusCode(json);
        if (errCode == 1032) {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_in_shield"));
        } else if (errCode == 1033) {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_online_enemy"));
        } else if (errCode == 1040) {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_no_enough_count"));
            RobManager.GetInstance().SetAvailableCount(0);
        }
    }

    private void RefreshContent() {
        robLogView.RefreshContent(robLogInfo_);
        SetLabelText("arena_info_btn_replay", replayBtnLabel);
        SetLabelText("rob_info_revenage_btn_name", revenageBtnLabel);

        // Attack rows never offer revenge. Defence rows offer it until the log is marked revenged.
        if (robLogInfo_.IsAttack()) {
            if (robLogInfo_.IsWinForMe()) {
                ActiveResultSprite(resultRobSuccess);
            } else {
                ActiveResultSprite(resultRobFail);
            }

            revenageBtnObj.SetActive(false);
        } else {
            if (robLogInfo_.IsWinForMe()) {
                ActiveResultSprite(resultDefendSuccess);
            } else {
                ActiveResultSprite(resultDefendFail);
            }

            if (!robLogInfo_.IsRevenge()) {
                revenageBtnObj.SetActive(true);
            } else {
                revenageBtnObj.SetActive(false);
            }
        }

        // The star prefab uses the raw IsWin rather than IsWinForMe, and is shown only when the
        // star count is above 0. The local variable hides the field of the same name; the field is
        // only the parent the clone is attached to.
        if (robLogInfo_.IsWin() && robLogInfo_.GetStar() > 0) {
            Debug.Log("the star is " + robLogInfo_.GetStar());
            UnityEngine.Object resultStarPoint = UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetRobStarPrefab(robLogInfo_.GetStar())));
            NGUIUtility.SetParent((GameObject)resultStarPoint, this.resultStarPoint);
        }
        
        string timeInfo = HTUtility.GetTimeInfoText(robLogInfo_.GetCreatedTime());
        NGUIUtility.SetLabelText(timeInfo, timeLabel.transform);
    }

    /// <summary>
    /// All four result objects are hidden first, so the one passed in is the only one left visible.
    /// </summary>
    private void ActiveResultSprite(GameObject resultObj) {
        resultDefendFail.SetActive(false);
        resultDefendSuccess.SetActive(false);
        resultRobFail.SetActive(false);
        resultRobSuccess.SetActive(false);
        resultObj.SetActive(true);
    }

    private void SetLabelText(string key, UILabel label) {
        label.text = LanguageManager.GetInstance().GetText(key);
    }
}
