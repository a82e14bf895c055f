/*
 * Replays a stored arena or rob battle. LogInfo describes one log entry and the name of its local
 * copy. LogReplayHelper fetches the log from the server when none is held and saves it through the
 * LogInfo. It then loads the log, checks that it has fights, sets the session page and opens a
 * battle scene in video mode, reversed when the player was not the attacker.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class LogInfo
{
    protected bool hasLog_;

    protected string battleLog_;

    protected long id_;

    protected bool isAttack_;

    protected long createdAt_;

    public LogInfo()
    {
    }

    public virtual bool HasLog()
    {
        return hasLog_;
    }

    public virtual string GetBattleLog()
    {
        return battleLog_;
    }

    /// <summary>
    /// Deletes the local copy by name, but only when a name has been set.
    /// </summary>
    public virtual void OnDestroy()
    {
        if (battleLog_ != null)
        {
            HTUtility.RemoveBattleLog(battleLog_);
        }
    }

    public virtual long GetId()
    {
        return id_;
    }

    /// <summary>
    /// Joins the creation time and the id as text with no separator; for example, 170 and 5 give
    /// "1705".
    /// </summary>
    public virtual string GetKeyCode()
    {
        return Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(createdAt_, string.Empty), id_);
    }

    /// <summary>
    /// This is empty in this class, so after a fetch the replay finds a log only if an override
    /// stores one under GetBattleLog's name.
    /// </summary>
    public virtual void SaveLogToLocal(JsonValue logJson)
    {
    }

    public virtual bool IsAttack()
    {
        return isAttack_;
    }

    public virtual long GetCreatedTime()
    {
        return createdAt_;
    }

    public virtual bool IsWinForMe()
    {
        // This always returns true in this class, so every replay is flagged as a win unless it is
        // overridden.
        return true;
    }
}

[Serializable]
public class LogInfoComparer : IComparer<LogInfo>
{
    public LogInfoComparer()
    {
    }

    /// <summary>
    /// Entries with equal ids compare equal. Otherwise the later creation time sorts after, and
    /// equal times with different ids give -1 in either order.
    /// </summary>
    public virtual int Compare(LogInfo x, LogInfo y)
    {
        long id = x.GetId();
        long otherId = y.GetId();
        return (id == otherId) ? 0 : ((x.GetCreatedTime() > y.GetCreatedTime()) ? 1 : (-1));
    }
}

[Serializable]
public class LogReplayHelper
{
    private LogInfo logInfo_;

    private bool isFetchRobLog_;

    public LogReplayHelper(LogInfo logInfo, bool isFetchRobLog)
    {
        logInfo_ = logInfo;
        isFetchRobLog_ = isFetchRobLog;
    }

    public virtual void OnReplay()
    {
        int cmdId = (isFetchRobLog_ ? 1405 : 1043);
        // Without a held log, the replay waits for the fetch reply; the request code is 1405 for
        // rob logs and 1043 otherwise. With a held log, the replay runs at once, unless a scene is
        // already loading, in which case the call does nothing.
        if (!logInfo_.HasLog())
        {
            SocketNetCommand command = new SocketNetCommand((short)cmdId, OnFetchLogSuccess, OnFetchLogFail);
            command.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
            command.AddField("id", logInfo_.GetId());
            SocketManager.GetInstance().Send(command);
        }
        else
        {
            if (HTSceneManager.GetInstance().IsLoadingScene())
            {
                return;
            }

            ReplayImpl();
        }
    }

    private void OnFetchLogSuccess(JsonValue json)
    {
        logInfo_.SaveLogToLocal(json.Get("log"));
        ReplayImpl();
    }

    private void OnFetchLogFail(JsonValue json)
    {
        WeakTipController.Create(LanguageManager.GetInstance().GetText("arena_info_replay_fail"));
    }

    private void ReplayImpl()
    {
        JsonValue eventListJson = HTUtility.LoadBattleLog(logInfo_.GetBattleLog());
        // The player's own attacks keep only the reply's list of fights; it is read as a fetched log holding it.
        if (eventListJson != null && eventListJson.IsArray())
        {
            JsonValue fetchedJson = new JsonValue();
            fetchedJson.Add("log", eventListJson);
            eventListJson = fetchedJson;
        }
        // Shows the failure tip when nothing was loaded or the log list is missing or empty. The
        // reference check runs first, so a null result never reaches IsNull.
        if (Boo.Lang.Runtime.RuntimeServices.EqualityOperator(eventListJson, null) || eventListJson.IsNull() || eventListJson.Get("log").IsNull() || eventListJson.Get("log").GetLength() <= 0)
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("arena_info_replay_fail"));
            return;
        }

        // The session page is left unchanged while the guide is running.
        if (isFetchRobLog_)
        {
            if (!GuideManager.GetInstance().IsWorking())
            {
                SessionManager.GetInstance().SetPage(SessionManager.Page.Rob);
            }
        }
        else if (!GuideManager.GetInstance().IsWorking())
        {
            SessionManager.GetInstance().SetPage(SessionManager.Page.Arena);
        }

        bool isRevert = !logInfo_.IsAttack();
        // The win flag comes from IsWinForMe, and the battle is marked as a video.
        BattleParams battleParams = new BattleParams((!isFetchRobLog_) ? BattleSourceType.arena : BattleSourceType.rob, eventListJson);
        battleParams.isRevert_ = isRevert;
        battleParams.isVideo_ = true;
        battleParams.isWin_ = logInfo_.IsWinForMe();
        BattlePlayerScene battleScene = BattlePlayerScene.Create(battleParams);
        HTSceneManager.GetInstance().LoadScene(battleScene);
    }
}
