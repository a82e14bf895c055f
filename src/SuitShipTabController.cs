/*
 * Runs the ship-suit tab as a three-slot carousel around curIndex_. The left, centre and right
 * containers show the suits at curIndex_-1, curIndex_ and curIndex_+1, each index passed through
 * AdjustSuitIndex. Paging moves curIndex_, refills the container that re-enters from the far side
 * and plays the move. The finish callback then rotates controllers among the containers and
 * recomputes locks, dots and texts. Tapping the ship opens a requirement or buy panel. Confirming
 * a usable suit sends an equip request.
 */
using System;
using System.Linq;
using UnityEngine;
using Holoville.HOTween;
using Boo.Lang;

[Serializable]
public class SuitShipTabController : TabItemController {

    [NonSerialized]
    const string SHIP_NAME = "ship";

    public UnityEngine.Transform descTxt_;
    public UnityEngine.Transform addRateDescTxt_;
    public UnityEngine.Transform shipNameTxt_;
    public UnityEngine.Transform tabLabelTrans_;
    public GameObject tabActiveObject_;
    public GameObject introFrame_;
    public GameObject preDetailPanel_;
    public GameObject preBuyPanel_;
    public GameObject closeEquipBtnObj_;

    int curIndex_ = 0;
    bool isMoveLeft_ = false;
    bool isAnim_ = false;

    RequireConfig[] suitCandidates_;
    SuitPanelController suitPanel_;

    UIShipArea shipArea_;

    bool isBuy_ = false;

    RequireConfigHelper requireConfigHelper_;

    public SuitShipTabController() {
        requireConfigHelper_ = new RequireConfigHelper();
    }

    public static SuitShipTabController Create(GameObject containObj, SuitPanelController suitPanel)
    {
        // containObj must already carry this component. Init must run so that suitPanel_ and
        // shipArea_ are set before any tab callback.
        SuitShipTabController controller = containObj.GetComponent<SuitShipTabController> ();
        controller.Init (suitPanel);
        return controller;
    }

    void Init(SuitPanelController suitPanel)
    {
        InitUI ();
        suitPanel_ = suitPanel;
        shipArea_ = suitPanel_.shipArea_;
        // The dot index from CalCurAvailableShipIndex is a position in this array.
        suitCandidates_ = SuitManager.GetInstance ().GetSuitConfigArray ();
    }

    public override void ActiveTab()
    {
        Debug.Log ("active tab" + Time.time);
        // Each activation restarts from the player's selected suit, so earlier paging is not kept.
        curIndex_ = suitPanel_.GetSuitConfigIndex (PlayerInfo.GetInstance ().GetSelectSuit ());
        base.ActiveTab ();

        shipArea_.Init ();
        ShipController[] ships = new ShipController[3];
        bool[] shipLocks = new bool[3];
        for (int i = 0; i < 3; i++) {
            // Slot i shows curIndex_+i-1. For example, with curIndex_ 0, slot 0 asks for -1, which
            // goes through AdjustSuitIndex before use.
            int index = curIndex_ + i - 1;
            index = suitPanel_.AdjustSuitIndex (index);
            ships [i] = suitPanel_.CreateShipController (index);
            RequireConfig config = suitPanel_.GetShipConfig(index);
            // True means usable, by requirement or ownership. It is negated below because
            // SetShipLocks takes lock flags.
            shipLocks[i] = requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance ().IsInSuits(config.id_);
        }
        shipArea_.SetShips (ships [0], ships [1], ships [2]);
        shipArea_.SetShipLocks (!shipLocks[0], !shipLocks[1], !shipLocks[2]);

        shipArea_.SetCurShipPoint (CalCurAvailableShipIndex (), suitCandidates_.Count ());

        tabActiveObject_.SetActive (true);
        introFrame_.SetActive (true);

        suitPanel_.ActiveMasks (true);
        RefreshShipContent ();
    }

    public override void Unactive()
    {
        tabActiveObject_.SetActive (false);
        introFrame_.SetActive(false);

        shipArea_.DestroyShips ();
        suitPanel_.ActiveMasks (false);

        suitPanel_.equipedBtnObj_.SetActive (true);
        closeEquipBtnObj_.SetActive (false);
    }

    void InitUI() {
        SetLabelText ( "dialog_ship_tab_suit_name", tabLabelTrans_);
    }

    public override void OnPrePage()
    {
        // Taps are dropped while a move plays; isAnim_ is cleared only by the finish callbacks.
        if(isAnim_)
            return;
        suitPanel_.SetTabLock (true);
        isMoveLeft_ = false;
        isAnim_ = true;
        curIndex_ -= 1;
        curIndex_ = suitPanel_.AdjustSuitIndex (curIndex_);
        Debug.Log ("cur index is " + curIndex_);

        int nextIndex = curIndex_ - 1;
        nextIndex = suitPanel_.AdjustSuitIndex (nextIndex);
        // On a rightward move the right container's model re-enters from the far left, so it is
        // refilled with the suit before the new current one.
        shipArea_.GetRightShip ().DestroyShip ();
        ShipController nextShip = suitPanel_.CreateShipController (nextIndex);
        shipArea_.GetRightShip ().SetShipController (nextShip);

        suitPanel_. SetTabLock (true);
        shipArea_.PlayMovingAction (false, new ActionCallable(OnRightAnimFinish));
    }

    public override void OnNextPage()
    {
        if(isAnim_)
            return;
        isMoveLeft_ = true;
        isAnim_ = true;
        curIndex_ += 1;
        curIndex_ = suitPanel_.AdjustSuitIndex(curIndex_);
        Debug.Log ("cur index is " + curIndex_);

        int nextIndex = curIndex_ + 1;
        nextIndex = suitPanel_.AdjustSuitIndex (nextIndex);
        // Mirror of OnPrePage: the left container's model re-enters from the far right, so it gets
        // the suit after the new current one.
        shipArea_.GetLeftShip ().DestroyShip ();
        ShipController nextShip = suitPanel_.CreateShipController (nextIndex);
        shipArea_.GetLeftShip ().SetShipController (nextShip);


        suitPanel_. SetTabLock (true);
        shipArea_.PlayMovingAction (true, new ActionCallable(OnLeftAnimFinish));

    }

    /// <summary>
    /// Same usability rule as ActiveTab for the three slots around curIndex_. True means usable.
    /// </summary>
    bool[] GetThreeShipLock() {
        bool[] shipLocks = new bool[3];
        for (int i = 0; i < 3; i++) {
            int index = curIndex_ + i - 1;
            index = suitPanel_.AdjustSuitIndex (index);

            RequireConfig config = suitPanel_.GetShipConfig(index);
            shipLocks[i] = requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance ().IsInSuits(config.id_);
        }
        return shipLocks;
    }

    void OnRightAnimFinish()
    {
        suitPanel_.SetTabLock (false);
        ShipController ship0 = shipArea_.GetLeftShip().GetShipController();
        ShipController ship1 = shipArea_.GetCenterShip().GetShipController();
        ShipController ship2 = shipArea_.GetRightShip().GetShipController();
        // After a rightward move each model sits one slot right of its container. Right's new ship
        // goes to left, left's to centre and centre's to right. SetShipController then snaps each
        // model to its container's recorded pose.
        shipArea_.SetShips (ship2, ship0, ship1);
        RefreshShipContent ();
        bool[] shipLocks = GetThreeShipLock();
        shipArea_.SetShipLocks (!shipLocks[0], !shipLocks[1], !shipLocks[2]);
        isAnim_ = false;
        shipArea_.SetCurShipPoint (CalCurAvailableShipIndex (), suitCandidates_.Count ());
    }

    void OnLeftAnimFinish()
    {
        suitPanel_.SetTabLock (false);
        ShipController ship0 = shipArea_.GetLeftShip().GetShipController();
        ShipController ship1 = shipArea_.GetCenterShip().GetShipController();
        ShipController ship2 = shipArea_.GetRightShip().GetShipController();
        // Leftward mirror: left's new ship goes to right, centre's to left and right's to centre.
        shipArea_.SetShips (ship1, ship2, ship0);
        RefreshShipContent ();
        bool[] shipLocks = GetThreeShipLock();
        shipArea_.SetShipLocks (!shipLocks[0], !shipLocks[1], !shipLocks[2]);
        isAnim_ = false;
        shipArea_.SetCurShipPoint (CalCurAvailableShipIndex (), suitCandidates_.Count ());
    }



    public virtual void OnClickShip(GameObject btnObject)
    {
        RequireConfig config = suitPanel_.GetShipConfig (curIndex_);
        // Usable or owned suits ignore the tap. Otherwise a requirement panel opens when buying is
        // not permitted, else a buy panel.
        if(requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance().IsInSuits(config.id_))
            return;
        else if(!requireConfigHelper_.IsPermitBuy (config)) {
            RequireDetailPanel panel = RequireDetailPanel.Create(preDetailPanel_, config);
            panel.SetFinalDepth(UIManager.TOP_LAYER_Z);
        }
        else {
            SuitBuyPanel panel = SuitBuyPanel.Create (preBuyPanel_, config);
            panel.SetFinalDepth (UIManager.TOP_LAYER_Z);
            // Tells OnResume that ownership may have changed and the locks need recomputing.
            isBuy_ = true;
        }
    }

    /// <summary>
    /// Finds the current suit's position in suitCandidates_ by id. For example, ids {3,5,8} with
    /// current id 5 give 1; an id not found gives 0.
    /// </summary>
    int CalCurAvailableShipIndex()
    {
        int curSuitId = suitPanel_.GetShipConfig (curIndex_).id_;
        for (int i = 0; i < suitCandidates_.Count (); i++) {
            int suiteId = suitCandidates_[i].id_;
            if(curSuitId == suiteId)
                return i;
        }
        return 0;
    }

    public override void OnResume()
    {
        // Locks are recomputed only after a buy panel was opened. Texts and buttons are refreshed
        // on every resume.
        if (isBuy_) {
            bool[] shipLocks = GetThreeShipLock();
            shipArea_.SetShipLocks (!shipLocks[0], !shipLocks[1], !shipLocks[2]);
        }

        isBuy_ = false;
        RefreshShipContent ();
    }

    public override void OnConfirm(GameObject btnObject)
    {
        RequireConfig config = suitPanel_.GetShipConfig (curIndex_);
        // Confirming the suit already selected sends nothing. A suit that is neither usable nor
        // owned is ignored too.
        if (config.id_ == PlayerInfo.GetInstance ().GetSelectSuit ())
            return;
        if(requireConfigHelper_.IsPermitUse(config) || PlayerInfo.GetInstance().IsInSuits(config.id_))
            RequestEquipSuit ();

    }

    void SetLabelText(string key, UnityEngine.Transform label)
    {
        NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText (key), label);
    }

    public virtual void RefreshShipContent()
    {
        suitPanel_.OnSwitchShip (curIndex_);
        string tempString = LanguageManager.GetInstance ().GetText (GlobalConfig.GetSuitDesc(suitPanel_.GetSuitId(curIndex_)));
        SetLabelText (tempString, descTxt_);

        tempString = LanguageManager.GetInstance ().GetText (GlobalConfig.GetSuitAddRateIntro(suitPanel_.GetSuitId(curIndex_)));
        SetLabelText (tempString, addRateDescTxt_); 

        RequireConfig config = suitPanel_.GetShipConfig(curIndex_);
        // The equip button shows only for usable or owned suits; otherwise the close-equip button
        // takes its place.
        if(!requireConfigHelper_.IsPermitUse(config) && !PlayerInfo.GetInstance().IsInSuits(config.id_)) {
            suitPanel_.equipedBtnObj_.SetActive(false);
            closeEquipBtnObj_.SetActive(true);
        }
        else {
            suitPanel_.equipedBtnObj_.SetActive(true);
            closeEquipBtnObj_.SetActive(false);
        }
    }

    void RequestEquipSuit()
    {
        // Only a success callback is given, so only a reply that reaches it updates the selection.
        SocketNetCommand command = new SocketNetCommand(SocketCommandId.EQUIP_SUIT, new ActionCallable(OnRequestEquipSuit));
        command.AddField ("suit", suitPanel_.GetSuitId (curIndex_));
        SocketManager.GetInstance().Send(command);
    }

    void OnRequestEquipSuit(JsonValue json)
    {
        // The selection is taken from the reply's suit field; the panel is then pointed at
        // curIndex_.
        PlayerInfo.GetInstance ().SetSelectSuit (json.Get ("suit").GetInt());
        suitPanel_.OnSwitchShip (curIndex_);
        WeakTipController.Create (LanguageManager.GetInstance ().GetText ("dialog_suit_confirm_use"));

        suitPanel_.SetCurShipIndex (curIndex_);
    }
}
