/*
 * Shows the newbie login-reward panel. Create instantiates the prefab and sets its localized title
 * and close labels. NextFrame has TaskManager process the newbie reward tasks and then builds one
 * row per task. Each row claims its own reward and then calls OnRewardCallback. Once TaskManager
 * reports no newbie reward left, that callback moves on to the sign-in tasks and closes the panel.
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
public class NewbieTaskController : UIRootComponent
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Task/NewbieTaskPanel";
    public Transform titleTrans;
    public UIGrid uiGrid;
    public Transform closeTrans;
    private List<NewbieTaskListItemController> taskItems_;
    private NewbieTaskListItemController currentItem_;

    public NewbieTaskController()
    {
        this.taskItems_ = new List<NewbieTaskListItemController>();
    }

    public static NewbieTaskController Create()
    {
        // The casts need the prefab to exist and to carry this component, and Init must run before
        // the panel is used.
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Task/NewbieTaskPanel"));
        NewbieTaskController component = (NewbieTaskController)obj.GetComponent(typeof(NewbieTaskController));
        component.Init();
        return component;
    }

    public virtual void Init()
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_newbie_task_title"), this.titleTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), this.closeTrans);
    }

    public override void NextFrame()
    {
        // Task states are processed first so that the rows built next reflect them.
        TaskManager.GetInstance().ProcessNewbieRewardTasks();
        this.RefreshList();
    }

    private void RefreshList()
    {
        // Rows from an earlier call are ended before the list is cleared, so calling this again
        // rebuilds the list instead of stacking new rows on old ones.
        IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.taskItems_);
        while (enumerator.MoveNext())
        {
            NewbieTaskListItemController item = (NewbieTaskListItemController)RuntimeServices.Coerce(enumerator.Current, typeof(NewbieTaskListItemController));
            item.End();
            UnityRuntimeServices.Update(enumerator, item);
        }
        this.taskItems_.Clear();
        List<TaskInfo> tasksByType = TaskManager.GetInstance().GetTasksByType(TaskType.NewbieLoginReward);
        // Rows are numbered by position, not by task data: the third task returned is labelled day
        // 3.
        int day = 1;
        IEnumerator taskEnumerator = UnityRuntimeServices.GetEnumerator(tasksByType);
        while (taskEnumerator.MoveNext())
        {
            TaskInfo task = (TaskInfo)RuntimeServices.Coerce(taskEnumerator.Current, typeof(TaskInfo));
            NewbieTaskListItemController item = NewbieTaskListItemController.Create(day, task, new ActionCallable(this.OnRewardCallback), this.uiGrid.gameObject);
            UnityRuntimeServices.Update(taskEnumerator, task);
            this.taskItems_.Add(item);
            day++;
        }
        this.uiGrid.Reposition();
    }

    private void OnRewardCallback()
    {
        // Runs after each successful claim. While any newbie reward remains, the panel stays open.
        // The last claim switches processing to the sign-in tasks, shows the newbie icon and ends
        // the panel.
        if (!TaskManager.GetInstance().HasNewbieReward())
        {
            TaskManager.GetInstance().ProcessDailySignInTasks();
            TaskManager.GetInstance().ProcessTotalSignInRewardTasks();
            TaskManager.GetInstance().ShowNewbieIcon();
            base.End();
        }
    }

    public virtual void OnClose()
    {
        base.End();
    }
}
