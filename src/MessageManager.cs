/*
 * Queues server messages and shows them one at a time, with short tips and modal dialogs in two
 * independent queues. AddMsgs and AddMsg use MsgInfo to sort each JSON message into the dialog
 * queue or the tip queue, or to drop it. Nothing is shown until EnableDisplay; after that, each
 * Update starts a tip or a dialog only when none is running. Each TopTipController calls
 * ShowTipMsg when it finishes, and each dialog controller calls ShowDialogMsg when closed, so both
 * queues drain as a chain. The working flags clear only when a queue is found empty.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;

[System.Serializable]
public class MessageManager
{
    static MessageManager instance_;
    
    Queue<MsgInfo> tipMsgQueue_;
    Queue<MsgInfo> dialogMsgQueue_;
    bool isTipWorking_;
    bool isDialogWorking_;
    bool isDisplay_;
    Boo.Lang.ICallable dialogMsgCallback_;

    public MessageManager()
    {
        tipMsgQueue_ = new Queue<MsgInfo>();
        dialogMsgQueue_ = new Queue<MsgInfo>();
    }
    
    /// <summary>
    /// Lazily creates the single shared instance on first call, so all callers share the same
    /// queues and flags.
    /// </summary>
    public static MessageManager GetInstance()
    {
        if (RuntimeServices.EqualityOperator(instance_, null))
            instance_ = new MessageManager();
        return instance_;
    }

    public virtual void TestTip()
    {
        // Builds a two-message array (types 1 and 2, both tips) and feeds it through AddMsgs like
        // a server payload.
        JsonValue json = JsonValue.Array();
        JsonValue msgJson = JsonValue.Object();
        msgJson.Add("type", 1);
        json.Add(msgJson);
        msgJson = JsonValue.Object();
        msgJson.Add("type", 2);
        json.Add(msgJson);
        GetInstance().AddMsgs(json);
    }
    
    public virtual void TestDialog()
    {
        JsonValue json = JsonValue.Array();
        JsonValue msgJson = JsonValue.Object();
        msgJson.Add("type", 10000);
        msgJson.Add("hp1", 100);
        msgJson.Add("hp2", 200);
        msgJson.Add("attack1", 50);
        msgJson.Add("attack2", 200);
        msgJson.Add("armor1", 40);
        msgJson.Add("armor2", 60);            
        msgJson.Add("motion1", 60);
        msgJson.Add("motion2", 60);
        msgJson.Add("pp1", 60);
        msgJson.Add("pp2", 90);
        msgJson.Add("newSkill", 2);
        msgJson.Add("isOpenCabinGroup", true);
        json.Add(msgJson);
        GetInstance().AddMsgs(json);
    }

    public virtual void TestBuyMoneyDialog()
    {
        JsonValue json = JsonValue.Array();
        JsonValue msgJson = JsonValue.Object();
        msgJson.Add("type", 3);
        msgJson.Add("orderNo", "1234567");
        msgJson.Add("deltaMoney", 14000);
        msgJson.Add("orinalDeltaMoney", 7000);
        json.Add(msgJson);
        GetInstance().AddMsgs(json);
    }

    public virtual void EnableDisplay()
    {
        isDisplay_ = true;
    }

    /// <summary>
    /// Resets the tip and dialog flags, so the next Update after EnableDisplay starts a tip or
    /// dialog again.
    /// </summary>
    public virtual void DisableDisplay()
    {
        isDisplay_ = false;
        isTipWorking_ = false;
        isDialogWorking_ = false;
    }

    /// <summary>
    /// Clearing also disables display, so EnableDisplay is needed again before anything is shown.
    /// </summary>
    public virtual void Clear()
    {
        DisableDisplay();
        dialogMsgQueue_.Clear();
        tipMsgQueue_.Clear();
    }

    public virtual void AddMsgs(JsonValue json)
    {
        // A null payload is ignored; otherwise each array element becomes one message, in order.
        if (json.IsNull()) return;
        for (int i = 0; i < json.GetLength(); ++i)
        {
            AddMsg(json.Get(i));
        }
    }

    public virtual void AddMsg(JsonValue json)
    {
        MsgInfo msg = new MsgInfo();
        msg.Init(json);
        // Types that are neither dialog nor tip, such as System or Friend, are discarded here.
        if (msg.IsDialog())
            dialogMsgQueue_.Enqueue(msg);
        else if (msg.IsTip())
            tipMsgQueue_.Enqueue(msg);
    }
    
    public virtual void Update()
    {
        if (!isDisplay_) return;
    
        if (!isDialogWorking_)
            ShowDialogMsg();
        
        if (!isTipWorking_)
            ShowTipMsg();
    }
    
    public virtual void ShowTipMsg()
    {
        if (!isDisplay_) return;
        if (tipMsgQueue_.Count <= 0)
        {
            isTipWorking_ = false;
            return;
        }

        isTipWorking_ = true;
        MsgInfo msg = tipMsgQueue_.Dequeue();
        // Passing ShowTipMsg as the callback makes the next tip start when this one finishes.
        TopTipController.Create(msg.GetContent(), new CallableAction(ShowTipMsg));
    }
    
    public virtual void SetDialogMsgCallback(Boo.Lang.ICallable callback)
    {
        dialogMsgCallback_ = callback;
    }
    
    public virtual void ShowDialogMsg()
    {
        if (!isDisplay_) return;
        if (dialogMsgQueue_.Count <= 0)
        {
            // The callback fires once, the first time the dialog queue is found empty, and is then
            // cleared so it does not run again.
            if (!RuntimeServices.EqualityOperator(dialogMsgCallback_, null))
            {
                dialogMsgCallback_.Call(new object[0]);
                dialogMsgCallback_ = null;
            }
            isDialogWorking_ = false;
            return;
        }

        // isDialogWorking_ stays true until a later ShowDialogMsg finds the queue empty, which
        // keeps Update from opening a second dialog on top.
        isDialogWorking_ = true;
        MsgInfo msg = dialogMsgQueue_.Dequeue();
        HandleDialogMsg(msg);
    }
    
    public virtual bool HasDialogMsg()
    {
        return dialogMsgQueue_.Count > 0;
    }
    
    private void HandleDialogMsg(MsgInfo msg)
    {
        if (msg.IsLevelUp())
            LevelUpTipController.Create(msg);
        else if (msg.IsBuyMoney())
            BuyMoneyTipController.Create(msg);
    }
}
