/*
 * Runs the sign-in panel: a list of daily sign-in rows and a bar of total sign-in milestone boxes.
 * Init loads the total sign-in reward tasks once and animates the progress slider. NextFrame
 * processes both task groups, builds the rows and sets the boxes. A row claim calls
 * HandleTotalSignIn to reprocess and redraw the milestones. Pressing a box claims or previews its
 * reward through GetTask, RequestReward and the success handler, which all share currentTask_.
 */
using UnityEngine;
using System;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class SignInTaskController : UIRootComponent
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Task/SignInTaskPanel";
    [NonSerialized]
    private const int DAY_INTERNAL = 5;
    public Transform titleTrans;
    public UIGrid uiGrid;
    public Transform closeTrans;
    public Transform totalLabelTrans;
    /// <summary>
    /// Indexed in step with totalSignInTasks_. RefreshUI writes one box per task, so there must be
    /// at least as many boxes as tasks.
    /// </summary>
    public SignInBoxController[] rewardBoxControllers;
    public UISlider totalSlider;
    private List<NewbieTaskListItemController> taskItems_;
    private List<TaskInfo> totalSignInTasks_;
    private TaskInfo currentTask_;

    public SignInTaskController()
    {
        this.taskItems_ = new List<NewbieTaskListItemController>();
    }

    /// <summary>
    /// The inspector's defaults: the milestone boxes are named "box_0", "box_1", ..., as OnGetTotal reads them.
    /// </summary>
    public virtual void Reset()
    {
        for (int i = 0; i < this.rewardBoxControllers.Length; i++)
            this.rewardBoxControllers[i].name = "box_" + i;
    }

    public static SignInTaskController Create()
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Task/SignInTaskPanel"));
        SignInTaskController component = (SignInTaskController)obj.GetComponent(typeof(SignInTaskController));
        component.Init();
        return component;
    }

    public virtual void Init()
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sign_in_task_title"), this.titleTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), this.closeTrans);
        this.totalSignInTasks_ = TaskManager.GetInstance().GetTasksByType(TaskType.TotalSignInReward);
        this.RefreshTotalSignIn();
    }

    public override void NextFrame()
    {
        TaskManager.GetInstance().ProcessDailySignInTasks();
        TaskManager.GetInstance().ProcessTotalSignInRewardTasks();
        this.RefreshList();
        this.RefreshUI();
    }

    public virtual void OnGetTotal(GameObject target)
    {
        // The box index is the part of the object's name after the underscore, so box_2 selects
        // totalSignInTasks_[2].
        string[] strArray = target.name.Split(new char[] { '_' });
        int num = int.Parse(strArray[1]);
        TaskInfo task = this.totalSignInTasks_[num];
        // A reached milestone is claimed. Otherwise its reward is only shown in a detail view.
        if (task.IsFinish())
        {
            this.GetTask(task);
        }
        else
        {
            KnapsackDetailController.Create(task.GetReward());
        }
    }

    private void RefreshTotalSignIn()
    {
        // The slider is reset to 0 and then tweened over half a second, so the bar fills from
        // empty on every refresh.
        this.totalSlider.sliderValue = 0f;
        NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sign_in_task_total_notify"), PlayerInfo.GetInstance().GetTotalSignInCount()), this.totalLabelTrans);
        // The fraction is total sign-ins divided by five per milestone task. With 7 sign-ins and 4
        // tasks, it is 7 / 20 = 0.35.
        HOTween.To(this.totalSlider, 0.5f, new TweenParms().Prop("sliderValue", (float)PlayerInfo.GetInstance().GetTotalSignInCount() / (float)(this.totalSignInTasks_.Count * 5))).Play();
    }

    private void HandleTotalSignIn()
    {
        // Rows call this after a claim. The new total sign-in count may reach a milestone, so the
        // tasks are reprocessed before the slider and boxes are redrawn.
        TaskManager.GetInstance().ProcessTotalSignInRewardTasks();
        this.RefreshTotalSignIn();
        this.RefreshUI();
    }

    private void RefreshList()
    {
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.taskItems_);
        while (enumerator.MoveNext())
        {
            NewbieTaskListItemController item = (NewbieTaskListItemController)RuntimeServices.Coerce(enumerator.Current, typeof(NewbieTaskListItemController));
            item.End();
            UnityRuntimeServices.Update(enumerator, item);
        }
        this.taskItems_.Clear();
        List<TaskInfo> tasksByType = TaskManager.GetInstance().GetTasksByType(TaskType.DailySignIn);
        // Rows get day numbers by position, starting at 1.
        int day = 1;
        IEnumerator taskEnumerator = UnityRuntimeServices.GetEnumerator(tasksByType);
        while (taskEnumerator.MoveNext())
        {
            TaskInfo task = (TaskInfo)RuntimeServices.Coerce(taskEnumerator.Current, typeof(TaskInfo));
            // Each row's callback is HandleTotalSignIn rather than a close, so the panel stays
            // open after claims.
            NewbieTaskListItemController item = NewbieTaskListItemController.Create(day, task, new ActionCallable(this.HandleTotalSignIn), this.uiGrid.gameObject);
            UnityRuntimeServices.Update(taskEnumerator, task);
            this.taskItems_.Add(item);
            day++;
        }
        this.uiGrid.Reposition();
    }

    private void RefreshUI()
    {
        int index = 0;
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.totalSignInTasks_);
        while (enumerator.MoveNext())
        {
            TaskInfo task = (TaskInfo)RuntimeServices.Coerce(enumerator.Current, typeof(TaskInfo));
            this.rewardBoxControllers[index].DisplayBox(task.IsFinish());
            UnityRuntimeServices.Update(enumerator, task);
            // The label shows the milestone's day count: index 0 shows 5, and index 3 shows 20.
            this.rewardBoxControllers[index].SetLabel(string.Format(LanguageManager.GetInstance().GetText("dialog_label_n_day"), (index + 1) * 5));
            index++;
        }
    }

    public virtual void OnClose()
    {
        base.End();
    }

    private void GetTask(TaskInfo task)
    {
        this.currentTask_ = task;
        if (this.currentTask_.IsFinish())
        {
            // Same guards as a row: full physical power or full coin shows a tip, and no request
            // is sent. Physical-power rewards ask for confirmation first.
            if (((this.currentTask_.IsDailyNobilityPpTask() || this.currentTask_.IsDailyPhysicalPowerTask()) && PlayerInfo.GetInstance().IsPhysicalPowerFull()))
            {
                WeakTipController.Create(LanguageManager.GetInstance().GetText("full_of_physical_power"));
            }
            else
            {
                if ((this.currentTask_.GetReward().GetCoin() > 0) && PlayerInfo.GetInstance().IsCoinFull())
                {
                    WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
                }
                else if (this.currentTask_.IsDailyNobilityPpTask() || this.currentTask_.IsDailyPhysicalPowerTask())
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

    private void RequestReward()
    {
        // Sends the ID of currentTask_, which GetTask set. The reply handlers read the same field.
        SocketNetCommand socket = new SocketNetCommand(NetProtocol.ON_RECEIVE_REWARD, new ActionCallable<JsonValue>(this.OnReceiveRewardSuccess), new ActionCallable<JsonValue>(this.OnReceiveRewardFail));
        socket.AddField("taskId", this.currentTask_.GetID());
        SocketManager.GetInstance().Send(socket);
    }

    private void OnReceiveRewardSuccess(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        // Here sign-in counts are not incremented. Only the finished type or ID is recorded before
        // the milestones are reprocessed.
        if (this.currentTask_.IsDailySignInTask())
        {
            PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)this.currentTask_.GetTaskType());
        }
        else
        {
            PlayerInfo.GetInstance().AddFinishedTask(this.currentTask_.GetID());
        }
        TaskManager.GetInstance().ProcessTotalSignInRewardTasks();
        // Only the boxes are redrawn. The slider and the rows keep their current state.
        this.RefreshUI();
    }

    private void OnReceiveRewardFail(JsonValue jsonData)
    {
        // Status 1023 is handled as success. Other failures change nothing.
        if (NetUtility.GetStatusCode(jsonData) == 1023)
        {
            this.OnReceiveRewardSuccess(jsonData);
        }
    }
}
