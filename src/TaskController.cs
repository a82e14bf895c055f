/*
 * Shows the general task list and lets the player claim finished tasks. NextFrame processes every
 * task and rebuilds the rows from TaskManager's current tasks in sorted order. Each row reports
 * presses to OnSelectItem. OnSelectItem checks the player's limits, remembers the row in
 * currentItem_ and sends the claim. The reply handlers record the result, clear currentItem_,
 * reprocess the tasks and rebuild the whole list. OnGetTopTask claims whichever row sorted first.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class TaskController : UIRootComponent
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Task/TaskPanel";
    [NonSerialized]
    private const string SORTED_NAME_FORMAT_HIGH = "a{0:000000}";
    [NonSerialized]
    private const string SORTED_NAME_FORMAT_LOW = "b{0:000000}";
    public Transform titleTrans;
    public UIGrid uiGrid;
    public Transform closeTrans;
    private List<TaskItemController> taskItems_;
    /// <summary>
    /// Set just before a claim is sent and cleared by the reply handlers. RequestReward and both
    /// handlers read its task, so it must be set when they run.
    /// </summary>
    private TaskItemController currentItem_;
    private TaskItemController topItem_;
    private SocketNetCommand loadCommand_;

    public TaskController()
    {
        this.taskItems_ = new List<TaskItemController>();
    }

    public static TaskController Create()
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Task/TaskPanel"));
        TaskController component = (TaskController)obj.GetComponent(typeof(TaskController));
        component.Init();
        return component;
    }

    public virtual void Init()
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_task_title"), this.titleTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), this.closeTrans);
    }

    public override void NextFrame()
    {
        TaskManager.GetInstance().ProcessAllTask();
        this.RefreshList();
    }

    private void RefreshList()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.taskItems_);
        while (enumerator.MoveNext())
        {
            TaskItemController item = (TaskItemController)RuntimeServices.Coerce(enumerator.Current, typeof(TaskItemController));
            item.End();
            UnityRuntimeServices.Update(enumerator, item);
        }
        this.taskItems_.Clear();
        // Cleared along with the rows, so the top row from an earlier build is never claimed after
        // a rebuild.
        this.topItem_ = null;
        List<TaskInfo> currentTasks = TaskManager.GetInstance().GetCurrentTasks();
        // Sorts in place with TaskInfo's own comparison. That order decides the row order and
        // therefore which task is on top.
        currentTasks.Sort();
        IEnumerator taskEnumerator = UnityRuntimeServices.GetEnumerator(currentTasks);
        while (taskEnumerator.MoveNext())
        {
            TaskInfo task = (TaskInfo)RuntimeServices.Coerce(taskEnumerator.Current, typeof(TaskInfo));
            // Each row passes itself to OnSelectItem as the ActionCallable<T> argument.
            TaskItemController item = TaskItemController.Create(task, new ActionCallable<TaskItemController>(this.OnSelectItem), this.uiGrid.gameObject);
            UnityRuntimeServices.Update(taskEnumerator, task);
            this.taskItems_.Add(item);
        }
        // The item at index 0, the top row, is what OnGetTopTask claims; it stays null with
        // no rows.
        if (this.taskItems_.Count > 0)
        {
            this.topItem_ = this.taskItems_[0];
        }
        this.uiGrid.Reposition();
    }

    public virtual void OnGetTopTask()
    {
        if (this.topItem_ != null)
        {
            this.OnSelectItem(this.topItem_);
        }
    }

    private void OnSelectItem(TaskItemController target)
    {
        TaskInfo task = target.GetTask();
        // Unfinished tasks are ignored.
        if (task.IsFinish())
        {
            // Physical-power tasks are blocked while power is full, and coin rewards while coin is
            // full. Each case shows a tip, and currentItem_ is left unchanged.
            if ((task.IsDailyNobilityPpTask() || task.IsDailyPhysicalPowerTask()) && PlayerInfo.GetInstance().IsPhysicalPowerFull())
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("full_of_physical_power"));
            }
            else if ((task.GetReward().GetCoin() > 0) && PlayerInfo.GetInstance().IsCoinFull())
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
            }
            else
            {
                this.currentItem_ = target;
                // Physical-power rewards go through a confirmation dialog that is given
                // RequestReward. Other rewards are requested at once.
                if (task.IsDailyNobilityPpTask() || task.IsDailyPhysicalPowerTask())
                {
                    UIConfirmController.CreateWithText(new ActionCallable(this.RequestReward), null, LanguageManager.GetInstance().GetText("dialog_get_physical_power_reward_notify"));
                }
                else
                {
                    this.RequestReward();
                }
            }
        }
    }

    public virtual void RequestReward()
    {
        this.loadCommand_ = new SocketNetCommand(NetProtocol.ON_RECEIVE_REWARD, new ActionCallable<JsonValue>(this.OnReceiveRewardSuccess), new ActionCallable<JsonValue>(this.OnReceiveRewardFail));
        // Reads the task from currentItem_, which OnSelectItem set just before.
        this.loadCommand_.AddField("taskId", this.currentItem_.GetTask().GetID());
        SocketManager.GetInstance().Send(this.loadCommand_);
    }

    public virtual void OnReceiveRewardSuccess(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        TaskInfo task = this.currentItem_.GetTask();
        // Daily tasks are recorded by their type, all others by their ID.
        if (task.IsDailyTask())
        {
            PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)task.GetTaskType());
        }
        else
        {
            PlayerInfo.GetInstance().AddFinishedTask(task.GetID());
        }
        this.currentItem_ = null;
        // The whole list is rebuilt, so every row reflects the reprocessed task states.
        TaskManager.GetInstance().ProcessAllTask();
        this.RefreshList();
    }

    public virtual void OnReceiveRewardFail(JsonValue jsonData)
    {
        // Status 1023 gets the same bookkeeping and rebuild as success, but the reply is not
        // passed to ProcessCurrency. Other failures leave currentItem_ set.
        if (NetUtility.GetStatusCode(jsonData) == 1023)
        {
            TaskInfo task = this.currentItem_.GetTask();
            if (task.IsDailyTask())
            {
                PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)task.GetTaskType());
            }
            else
            {
                PlayerInfo.GetInstance().AddFinishedTask(task.GetID());
            }
            this.currentItem_ = null;
            TaskManager.GetInstance().ProcessAllTask();
            this.RefreshList();
        }
    }

    public virtual void OnClose()
    {
        base.End();
    }
}
