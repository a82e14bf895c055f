/*
 * Shows a purchase-success dialog for a money message from the MessageManager dialog queue, then
 * resyncs player data on confirmation and returns control to that queue. Create instantiates the
 * panel prefab and runs Init, which reads both amounts from the message JSON, fills the labels and
 * starts a looping shine. OnEnter sends a network request whose reply reaches SyncBasicOver, which
 * reloads player info, queues money weak tips, asks MessageManager for the next dialog and closes
 * this panel.
 */
using System;
using Boo.Lang.Runtime;
using Holoville.HOTween;
using UnityEngine;

[System.Serializable]
public class BuyMoneyTipController : UIRootComponent
{
    const string GUI_PATH = "GUI/Message/BuyMoneyTipPanel";
    const string VALUE_FORMAT = "+ {0}";
    public Transform titleLabelTrans;
    public Transform enterLabelTrans;
    public Transform descLabelTrans;
    public Transform valueTrans;
    public UISprite shineSprite;
    public GameObject doubleLabelObj;

    private int deltaMoney_;
    private int originDeltaMoney_;
    private bool isDouble_;
    
    public static BuyMoneyTipController Create(MsgInfo msg)
    {
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        BuyMoneyTipController tip = (BuyMoneyTipController)go.GetComponent(typeof(BuyMoneyTipController));
        tip.Init(msg);
        
        return tip;
    }

    public virtual void Init(MsgInfo msg)
    {
        JsonValue json = msg.GetData();
        deltaMoney_ = json.Get("deltaMoney").GetInt();
        originDeltaMoney_ = json.Get("orinalDeltaMoney").GetInt();
        
        // isDouble_ is true whenever the two amounts differ. With the test payload (deltaMoney
        // 14000, orinalDeltaMoney 7000) it is true, the value label reads "+ 7000" and the double
        // label is shown.
        if (deltaMoney_ == originDeltaMoney_)
            isDouble_ = false;
        else
            isDouble_ = true;
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_buy_money_title"), titleLabelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_buy_money_success_notify"), descLabelTrans);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"), enterLabelTrans);
        NGUIUtility.SetLabelText(string.Format(VALUE_FORMAT, originDeltaMoney_), valueTrans);
        NGUITools.SetActive(doubleLabelObj, isDouble_);

        // Fades the shine to half alpha over two seconds; -1 loops with Yoyo makes it swing back
        // and forth with no end.
        HOTween.To(shineSprite, 2, new TweenParms()
            .Prop("color", new Color(1, 1, 1, 0.5f))
            .Loops(-1, LoopType.Yoyo)).Play();
    }

    public virtual void OnEnter()
    {
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, new CallableAction(SyncBasicOver));
        SocketManager.GetInstance().Send(command);
    }
    
    private void SyncBasicOver(JsonValue json)
    {
        PlayerInfo.GetInstance().LoadBasic(json);
        PlayerInfo.GetInstance().LoadedPostInit();
        long time = GameManager.GetInstance().GetCurrentTime();
        // In the double case AddMoney is called twice with the original amount, so the 14000/7000
        // example gives two tips of 7000.
        if (isDouble_)
        {
            WeakTipManager.GetInstance().AddMoney(originDeltaMoney_);
            WeakTipManager.GetInstance().AddMoney(originDeltaMoney_);
        }
        else
        {
            WeakTipManager.GetInstance().AddMoney(originDeltaMoney_);
        }
        // ShowDialogMsg has already dequeued and opened the next dialog, so HasDialogMsg only sees
        // dialogs still waiting behind it.
        MessageManager.GetInstance().ShowDialogMsg();

        if (MessageManager.GetInstance().HasDialogMsg())
            EndWithMask();
        else
            End();
    }
}
