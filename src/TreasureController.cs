/*
 * A treasure hunt panel that lists the player's treasure-map items, one row per item, and starts a
 * hunt when a row is used. Create loads the prefab from Resources and passes in the MapController
 * that will run the hunt. A row's callback reaches OnFight, which checks the remaining attempts,
 * any scene load and the item count before sending a Treasure socket command. The reply updates
 * rewards and the attempt count, may set the story page, hands the data to the map controller and
 * closes the panel. CallbackAdapter wraps the typed handlers as the ICallable form that the row
 * and the socket command take.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/* 寻宝 */
[Serializable]
public class TreasureController : UIMaskComponent {
    [NonSerialized]
    const string GUI_PATH = "GUI/Transcript/Treasure/TreasurePanel";
    
    public Transform titleTrans;
    public Transform remainTrans;
    
    public UITable uiTable; //list
    List<TreasureListItemController> items_;
    
    /// <summary>
    /// Set by Init and used only when a hunt reply arrives.
    /// </summary>
    MapController mapController_;

    /* ctor */
    public TreasureController() {
        items_ = new List<TreasureListItemController>();
    }

    /* public methods */
    public static TreasureController Create(MapController mapController) {
        GameObject go = UnityEngine.Object.Instantiate( UnityEngine.Resources.Load(GUI_PATH) ) as GameObject;
        TreasureController controller = go.GetComponent<TreasureController>();
        controller.Init( mapController );
        return controller;
    }

    public virtual void Init(MapController mapController) {
        mapController_ = mapController;
        NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("dialog_treasure_title"), titleTrans );
        
        RefreshUI();
        RequireRefresh();
    }

    /// <summary>
    /// Only rewrites the remaining-attempts label from TranscriptManager's cached count; it does
    /// not fetch anything.
    /// </summary>
    public virtual void RequireRefresh() {
        NGUIUtility.SetLabelText( 
            String.Format(LanguageManager.GetInstance().GetText("dialog_treasure_remain_notify"), TranscriptManager.GetInstance().GetAvailableTreasureCount()), 
                                  remainTrans );
    }

    public virtual void RefreshUI() {
        // Old rows are ended and dropped first, so calling this again rebuilds the list instead of
        // adding duplicates.
        foreach( TreasureListItemController item in items_ ) {
            item.End();
        }
        items_.Clear();
        
        List<KnapsackItem> items = KnapsackManager.GetInstance().GetItemsByGroup( KnapsackGroupType.TreasureMap );
        foreach( KnapsackItem item in items ) {
            TreasureListItemController controller = TreasureListItemController.Create( item,  uiTable.gameObject );
            controller.SetCallback(new CallbackAdapter<TreasureListItemController>(OnFight)); // Init时，会调用设置icon的sprite，而会自动适配，所以这里要放到Init调用之后调用
            items_.Add( controller );
        }
        
        // The table is laid out once after all rows exist.
        uiTable.Reposition();
    }


    public virtual void OnFight( TreasureListItemController itemController ) {
        // Checks run in order: no attempts left shows a tip, a scene load ignores the press
        // without a tip, and an empty item stack shows a tip with the item name.
        if( TranscriptManager.GetInstance().GetAvailableTreasureCount() <= 0 ) {
            WeakTipController.Create( LanguageManager.GetInstance().GetText("dialog_treasure_time_not_enough") );
            return;
        }

        if( HTSceneManager.GetInstance().IsLoadingScene() ) {
            return;
        }

        if( itemController.GetItem().GetNum() <= 0 ) {
            WeakTipController.Create( String.Format(LanguageManager.GetInstance().GetText("basic_no_enough_knapsack_item"),
                                                    KnapsackManager.GetInstance().GetItemName((KnapsackType)itemController.GetItem().GetID()))
                                    );
            return;
        }

        SocketNetCommand cmd = new SocketNetCommand(SocketNetCommandType.Treasure,
            new CallbackAdapter<JsonValue>(OnFightSuccess));
        
        // The item ID is sent as the treasure type.
        cmd.AddField( "type", itemController.GetItem().GetID() );
        SocketManager.GetInstance().Send( cmd );
    }

    void OnFightSuccess(JsonValue json) {
        /* process currency first */
        RewardInfo reward = NetUtility.ProcessCurrency( json );
        // The reward parsed from the reply is handed to PlayerInfo as a treasure reward.
        PlayerInfo.GetInstance().ReceiveRewardForTreasure( reward );

        /* process result data */
        TranscriptManager.GetInstance().SetAvailableTreasureCount( json.Get("availCount").GetInt() );
        TreasurePage treasurePage = new TreasurePage();
        // The story page is set only while the guide is not running.
        if (!GuideManager.GetInstance().IsWorking()) {
            SessionManager.GetInstance().SetStoryPage(treasurePage);
        }
        mapController_.PlayTreasureGame( json );

        // The panel closes only after the map controller has the reply.
        EndWithMask();
    }

    public virtual void OnClose() {
        EndWithMask();
    }

    /// <summary>
    /// Calls the wrapped action with args[0] cast to T, which throws if the cast fails, ignores any
    /// further args and returns null.
    /// </summary>
    sealed class CallbackAdapter<T> : Boo.Lang.ICallable {
        readonly Action<T> action_;

        public CallbackAdapter(Action<T> action) {
            action_ = action;
        }

        public object Call(object[] args) {
            action_( (T)args[0] );
            return null;
        }
    }
}
