/*
 * Builds one reward row for a day of a login or sign-in task list. Init labels the day, places up
 * to four reward icons in the rewardObj slots and sets the button state through Refresh. OnHunt
 * checks the task and the player's limits before RequestReward sends the claim over the socket.
 * The success handler records the claim on PlayerInfo, reprocesses the task lists and refreshes
 * the row. Last, it invokes the callback given by the owning panel.
 */
using UnityEngine;
using System;
using System.Security;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang;
using Boo.Lang.Runtime;
using UnityScript.Lang;

[Serializable]
public class NewbieTaskListItemController : ListItemController
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Task/NewbieTaskListItem";
    [NonSerialized]
    private const int MAX_SIZE = 4;
    public Transform dayLabelTrans;
    public GameObject buttonObj;
    public Transform buttonLabelTrans;
    public GameObject[] rewardObj;
    private TaskInfo task_;
    private int day_;
    private int currentIndex_;

    public NewbieTaskListItemController()
    {
        // Four slots, matching the limit that AddItem enforces.
        this.rewardObj = new GameObject[4];
    }

    public static NewbieTaskListItemController Create(int day, TaskInfo task, ICallable callback, GameObject parent)
    {
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(Resources.Load("GUI/Task/NewbieTaskListItem"));
        NGUIUtility.SetParent(obj, parent);
        // Only z is changed, to -1. The x and y placement under the parent are kept.
        obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, (float)-1);
        NewbieTaskListItemController component = (NewbieTaskListItemController)obj.GetComponent(typeof(NewbieTaskListItemController));
        component.Init(day, task, callback);
        return component;
    }

    public virtual void Init(int day, TaskInfo task, ICallable callback)
    {
        this.day_ = day;
        this.task_ = task;
        this.callback_ = callback;
        // The localized format receives the day number, so day 2 fills its placeholder with 2.
        NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_label_the_n_day"), (object)this.day_), this.dayLabelTrans);
        // Currencies are added in a fixed order (coin, money, repute, physical power) before any
        // extra items, so they take the first slots.
        if (this.task_.GetReward().GetCoin() > 0)
        {
            this.AddItem(KnapsackItem.Create(KnapsackType.Coin, this.task_.GetReward().GetCoin()));
        }
        if (this.task_.GetReward().GetMoney() > 0)
        {
            this.AddItem(KnapsackItem.Create(KnapsackType.Money, this.task_.GetReward().GetMoney()));
        }
        if (this.task_.GetReward().GetRepute() > 0)
        {
            this.AddItem(KnapsackItem.Create(KnapsackType.Repute, this.task_.GetReward().GetRepute()));
        }
        if (this.task_.GetReward().GetPhysicalPower() > 0)
        {
            this.AddItem(KnapsackItem.Create(KnapsackType.PhysicalPower, this.task_.GetReward().GetPhysicalPower()));
        }
        if (this.task_.GetReward().HasExtraItems())
        {
            IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(this.task_.GetReward().GetItems());
            while (enumerator.MoveNext())
            {
                KnapsackItem item = (KnapsackItem)RuntimeServices.Coerce(enumerator.Current, typeof(KnapsackItem));
                this.AddItem(item);
                UnityRuntimeServices.Update(enumerator, item);
            }
        }
        this.Refresh();
    }

    private void AddItem(KnapsackItem k)
    {
        // Rewards beyond four are skipped without notice. With coin, money and three extra items,
        // the third extra item gets no slot.
        if (this.currentIndex_ < 4)
        {
            TaskRewardItemController component = TaskRewardItemController.Create(k);
            NGUIUtility.SetParent(component.gameObject, this.rewardObj[this.currentIndex_]);
            this.currentIndex_++;
        }
    }

    public virtual void Refresh()
    {
        // Finish means claimable and shows the button. End means already claimed: the button is
        // hidden and a status text is shown. Otherwise the label is blank. Sign-in tasks get their
        // own wording in both the finished and the ended state.
        if (this.task_.IsFinish())
        {
            NGUITools.SetActive(this.buttonObj, true);
            if (this.task_.IsDailySignInTask())
            {
                NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_sign_in"), this.buttonLabelTrans);
            }
            else
            {
                NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_get_reward"), this.buttonLabelTrans);
            }
        }
        else if (this.task_.IsEnd())
        {
            NGUITools.SetActive(this.buttonObj, false);
            if (this.task_.IsDailySignInTask())
            {
                NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_has_sign_in"), this.buttonLabelTrans);
            }
            else
            {
                NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_got_reward"), this.buttonLabelTrans);
            }
        }
        else
        {
            NGUITools.SetActive(this.buttonObj, false);
            NGUIUtility.SetLabelText(string.Empty, this.buttonLabelTrans);
        }
    }

    public virtual void OnHunt()
    {
        // Pressing the button on an unfinished task does nothing.
        if (!this.task_.IsFinish())
        {
            return;
        }
        // Physical-power tasks are blocked while physical power is full, and coin rewards while
        // coin is full. Each case shows a short tip and sends nothing.
        if ((this.task_.IsDailyNobilityPpTask() || this.task_.IsDailyPhysicalPowerTask()) && PlayerInfo.GetInstance().IsPhysicalPowerFull())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("full_of_physical_power"));
            return;
        }
        if ((this.task_.GetReward().GetCoin() > 0) && PlayerInfo.GetInstance().IsCoinFull())
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
        }
        else if (this.task_.IsDailyNobilityPpTask() || this.task_.IsDailyPhysicalPowerTask())
        {
            // Physical-power rewards need confirmation first. The dialog is given RequestReward as
            // its callback.
            UIConfirmController.CreateWithText(new ActionCallable(this.RequestReward), null, LanguageManager.GetInstance().GetText("dialog_get_physical_power_reward_notify"));
        }
        else
        {
            this.RequestReward();
        }
    }

    public virtual void RequestReward()
    {
        // The reply arrives later through one of the two callbacks. Only the task ID is sent.
        SocketNetCommand socket = new SocketNetCommand(NetProtocol.ON_RECEIVE_REWARD, new ActionCallable<JsonValue>(this.OnReceiveRewardSuccess), new ActionCallable<JsonValue>(this.OnReceiveRewardFail));
        socket.AddField("taskId", this.task_.GetID());
        SocketManager.GetInstance().Send(socket);
    }

    public virtual void OnReceiveRewardSuccess(JsonValue jsonData)
    {
        NetUtility.ProcessCurrency(jsonData, true);
        // Daily sign-in claims also advance the continuity and total sign-in counts. Other tasks
        // are recorded by their ID.
        if (this.task_.IsDailySignInTask())
        {
            PlayerInfo.GetInstance().AddFinishedDailyTaskType((int)this.task_.GetTaskType());
            PlayerInfo.GetInstance().IncContinuitySignInCount();
            PlayerInfo.GetInstance().IncTotalSignInCount();
        }
        else
        {
            PlayerInfo.GetInstance().AddFinishedTask(this.task_.GetID());
        }
        // While newbie rewards remain, the newbie list is reprocessed; otherwise the daily sign-in
        // list is. Either way, this happens before the row refreshes.
        if (TaskManager.GetInstance().HasNewbieReward())
        {
            TaskManager.GetInstance().ProcessNewbieRewardTasks();
        }
        else
        {
            TaskManager.GetInstance().ProcessDailySignInTasks();
        }
        this.Refresh();
        // The callback runs last, with no arguments, when this row already shows its new state.
        if (this.callback_ != null)
        {
            this.callback_.Call(new object[0]);
        }
    }

    public virtual void OnReceiveRewardFail(JsonValue jsonData)
    {
        // Status code 1023 is handled exactly like success, so the claim is still recorded. Any
        // other failure leaves the row unchanged.
        if (NetUtility.GetStatusCode(jsonData) == 1023)
        {
            this.OnReceiveRewardSuccess(jsonData);
        }
    }

    public virtual TaskInfo GetItem()
    {
        return this.task_;
    }
}
