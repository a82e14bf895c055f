/*
 * Drives the shop panel. Create loads the prefab and fills its labels, and NextFrame requests the
 * goods list over a socket. The reply is stored in ShopManager and turned into one row per item.
 * Tapping a row sends a buy request, and a successful reply's order number goes to the platform
 * payment call. currentItem_ and isLock_ link the tap, the request and its reply.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class ShopController : UIRootComponent
{
    [NonSerialized]
    const string GUI_PATH = "GUI/Shop/ShopPanel";
    
    public Transform titleTrans;
    public Transform closeLabelTrans;
    public UITable uiTable;
    public Transform totalMoneyLabelTrans;
    
    ShopItemController currentItem_ = null;
    bool isLock_ = false;

    public static ShopController Create()
    {
        // The prefab must carry a ShopController; otherwise GetComponent yields null and Init
        // throws.
        GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        ShopController controller = (ShopController)go.GetComponent(typeof(ShopController));
        controller.Init();
        return controller;
    }

    public virtual void Init()
    {
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_shop_title"),
                                 titleTrans);
        NGUIUtility.SetLabelText (
            LanguageManager.GetInstance ().GetText ("dialog_button_close"), closeLabelTrans);
        NGUIUtility.SetLabelText (PlayerInfo.GetInstance ().GetMoney().ToString(), totalMoneyLabelTrans);
    }

    public override void NextFrame()
    {
        RequestGoods();
    }

    public virtual void RequestGoods()
    {
        SocketNetCommand command = new SocketNetCommand
            (SocketCommandId.GOODS, new ActionCallable(RequestGoodsSuccess));
        command.SetHost("203.0.113.10");
        command.SetPort(2234);
        command.UseSign();
        // storeId is added only on the VelneVia platform; other platforms send the command without
        // it.
        if (GamePlatform.GetInstance().IsVelneViaPlatform())
            command.AddField("storeId", GamePlatform.GetInstance().GetStoreId());
        SocketManager.GetInstance().Send(command);
    }

    void RequestGoodsSuccess(JsonValue jsonData)
    {
        // The goods are stored first because RefreshUI reads them back from ShopManager, not from
        // the reply.
        ShopManager.GetInstance ().SetGoods (jsonData.Get("goods"));
        RefreshUI ();
    }

    public virtual void RefreshUI()
    {
        List<GoodsInfo> goodsInfo = ShopManager.GetInstance().GetGoods();
        GoodsInfo info;
        foreach (object o in goodsInfo) {
            info = (GoodsInfo)o;
            ShopItemController.Create(info, CallableAdapter.Create<ShopItemController>(OnSelectItem), uiTable.gameObject);
        }
        uiTable.Reposition();
    }

    public virtual void OnSelectItem(ShopItemController item)
    {
        // On the Dummy platform taps do nothing. VelneVia accounts get the binding screen instead
        // of a purchase. While isLock_ is set, a limit notice is shown.
        if(GamePlatform.GetInstance().GetPlatformType() == PlatformType.Dummy)
            return;
        
        if(SessionManager.GetInstance().GetAccountType() == AccountType.Velnevia)
            VelneViaLoginBindingController.Create();
        else if (isLock_)
            WeakTipController.Create (LanguageManager.GetInstance ().GetText ("dialog_shop_buy_limit_notify"));
        else {
            // currentItem_ must be set before sending, because BuyItemSuccess reads the goods data
            // from it.
            currentItem_ = item;
            BuyItem(item.GetData());
        }
        
    }

    public virtual void BuyItem(GoodsInfo goods)
    {
        // Only BuyItemFail clears the lock, so after a successful order later taps show the limit
        // notice.
        isLock_ = true;
        SocketNetCommand command = new SocketNetCommand
            (SocketCommandId.BUY_ITEM, new ActionCallable(BuyItemSuccess), new ActionCallable(BuyItemFail)); 
        command.SetHost("203.0.113.10");
        command.SetPort(2234);
        command.AddField("loginId", SessionManager.GetInstance().GetLoginId());
        command.AddField("areaId", SessionManager.GetInstance().GetLastAreaId());
        command.AddField("accountType", GamePlatform.GetInstance().GetAccountType());
        command.AddField("goodId" , goods.GetID());
        if (GamePlatform.GetInstance().IsVelneViaPlatform())
            command.AddField("storeId", GamePlatform.GetInstance().GetStoreId());
        
         SocketManager.GetInstance().Send(command);
    }

    public virtual void BuyItemSuccess(JsonValue jsonData)
    {
        // The reply's price, not the local GoodsInfo price, is passed as both amounts to UniPay.
        // Other platforms pay by the item's IAP id.
        string orderNo = jsonData.Get("orderNo").GetString();
        float price = jsonData.Get("price").GetFloat();
        GoodsInfo info = currentItem_.GetData();
        
        if(GamePlatform.GetInstance().IsNDPlatform())
            GamePlatform.GetInstance().UniPay(orderNo, info.GetID().ToString(), info.GetName(), price, price, 1, string.Empty);
        else
            GamePlatform.GetInstance().Pay(orderNo, info.GetIapId());
    }

    public virtual void BuyItemFail(JsonValue jsonData)
    {
        isLock_ = false;
    }

    public virtual void OnVIP()
    {
        RemoveCloseAnimation ();
        VIPController.Create ();
        EndWithMask ();
    }

    public virtual void OnClose()
    {
        End ();
    }
    
}
