/*
 * Panel for one military cabin. Create loads it from a resource prefab, and RefreshUI fills it
 * with up to two battle bonuses, four crystal slots and a rebuild button. To rebuild, OnResetCabin
 * opens a build list, and the chosen config reaches OnRebuildCabin, which sends ON_REBUILD_CABIN.
 * The success reply updates currency and cabin data, has CabinManager rebuild the cabin, and opens
 * a new panel for the resulting behavior before this one ends. RefreshCabinState shows the reset
 * button only for a working cabin.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class MilitaryCabinController : WorkCabinController {
    private readonly static string GUI_PATH = "GUI/Cabin/MilitaryCabinPanel";
    private readonly static int MAX_ATTR_SIZE = 2;
    private readonly static string LABEL_NAME = "Label";
    private readonly static string VALUE_NAME = "Value";
    private readonly static string ICON_NAME = "IconSprite";
    private readonly static string LOCK_NAME  = "LockSprite";
    private readonly static string CRYSTAL_ADD_FORMAT = "{0} [6DDD28]+{1}[-]";

    public Transform resetBtnLabelTrans_;
    public Transform resetBtnTrans_;

    /// <summary>
    /// bonusValues and sailorBonusValues are paired by index: slot n shows the base value of bonus
    /// n in one and its additional value in the other.
    /// </summary>
    public GameObject[] bonusValues = new GameObject[MAX_ATTR_SIZE];
    public GameObject[] sailorBonusValues = new GameObject[MAX_ATTR_SIZE];
    /// <summary>
    /// One object per crystal slot, matching the dictionary keys 1 to 4 read in ShowCrystalInfo.
    /// </summary>
    public GameObject[] crystalObjs = new GameObject[4];
    
    public static MilitaryCabinController Create(CabinBehavior activeCabin){
        // The loaded prefab must carry a MilitaryCabinController; if it does not, the cast yields
        // null and Init then throws.
        GameObject ui = (GameObject)Instantiate(Resources.Load(GUI_PATH));
        MilitaryCabinController controller = (MilitaryCabinController)ui.GetComponent(typeof(MilitaryCabinController));
        controller.Init(activeCabin);
        return controller;
    }

    public override void Init(CabinBehavior activeCabin)
    {
        base.Init(activeCabin);
    }

    public virtual void OnResetCabin()
    {
        CabinBuildListController.Create(cabinInfo_.GetCabinNameId(),cabinInfo_.GetLevel(),KnapsackType.Money,CallableAdapter.Create<CabinValueConfig>(OnRebuildCabin));
    }

    //OVERRIDE
    public virtual void OnExtraInfo(){
       CrystalTabController.Create(cabinInfo_);
    }
    //OVERRIDE
    protected override void RefreshCabinState(){
        base.RefreshCabinState();
        if(!cabinInfo_.IsWorking() ){
            resetBtnTrans_.gameObject.SetActive(false);
            // The collider is enabled in both branches; only the button's active state follows
            // IsWorking.
            HTUtility.EnableCollider(resetBtnTrans_);
        }else{
            resetBtnTrans_.gameObject.SetActive(true);
            HTUtility.EnableCollider(resetBtnTrans_);
        }
    }

    public virtual void OnRebuildCabin(CabinValueConfig cabinValueConfig)
    {
        SocketNetCommand refreshCmd = new SocketNetCommand(NetProtocol.ON_REBUILD_CABIN,OnNetResponseRebuildCabin,OnNetRebuildCabinFail);
        refreshCmd.AddField("index",cabinInfo_.GetIndex());
        refreshCmd.AddField("cabinNameId",cabinValueConfig.id_);
        // A change card is requested only when the target config costs money and the knapsack
        // holds one.
        if(cabinValueConfig.rebuildCostMoney_ > 0 && KnapsackManager.GetInstance().HasItem(KnapsackType.CabinChangeCard)){
            refreshCmd.AddField("card",1);
        }
        SocketManager.GetInstance().Send(refreshCmd);
    }
        
    //OVERRIDE
    public virtual void OnNetResponseRebuildCabin(JsonValue json){
        // Currency is processed before the cabin data refresh; the rebuilt behavior from
        // CabinManager then gets a fresh panel that opens without animation, and this panel ends
        // without its close animation.
        NetUtility.ProcessCurrency(json,true);
         cabinInfo_.Refresh(json);
        CabinManager.GetInstance().RebuildCabin(cabinInfo_);
        CabinBehavior behavior = CabinManager.GetInstance().GetCabin(cabinInfo_);
         WorkCabinController controller = CreateUI(behavior);
        controller.openAnimName = null;
        RemoveCloseAnimation();
        EndWithMask();
        WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_cabin_rebuild_success_notify"));
    }

    //OVERRIDE
    public virtual void OnNetRebuildCabinFail(JsonValue json){}

    public virtual void ShowBonusInfo(BattlePropInfo[] bonuses){
        int index = 0;
        foreach(BattlePropInfo bonus in bonuses){
            // At most MAX_ATTR_SIZE (2) bonuses are shown; any beyond that end the loop.
            if(index > MAX_ATTR_SIZE-1)
                return;
            ShowBonus(bonus,bonusValues[index],sailorBonusValues[index]);
            index++;
        }

        // With exactly one bonus, the unused second slot is hidden; with none, both slots keep
        // their previous state.
        if(index == 1){//hide second bonus value
            NGUITools.SetActive(bonusValues[index],false);
            NGUITools.SetActive(sailorBonusValues[index],false);
        }
    }

    public virtual void ShowBonus(BattlePropInfo bonus,GameObject bonusValueObj,GameObject bonusAddValueObj){
        Transform bonusLabelTrans = bonusValueObj.transform.FindChild(LABEL_NAME);
        Transform bonusValueTrans = bonusValueObj.transform.FindChild(VALUE_NAME);
        Transform bonusAddLabelTrans = bonusAddValueObj.transform.FindChild(LABEL_NAME);
        Transform bonusAddValueTrans = bonusAddValueObj.transform.FindChild(VALUE_NAME);
        // Both rows get the same prop label; the second row shows GetAdditionalValue through
        // ADD_VALUE_FORMAT.
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,bonus.GetPropTypeText()),bonusLabelTrans);
        NGUIUtility.SetLabelText(bonus.GetValue().ToString(),bonusValueTrans);
        NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,bonus.GetPropTypeText()),bonusAddLabelTrans);
        NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT,bonus.GetAdditionalValue()),bonusAddValueTrans);
        NGUITools.SetActive(bonusValueObj,true);
        NGUITools.SetActive(bonusAddValueObj,true);
    }

    //OVERRIDE
    public override void RefreshUI(){
        base.RefreshUI();
        BattlePropInfo[] militaryProps = CabinManager.GetInstance().GetMilitaryProps(cabinInfo_,cabinInfo_.GetLevel());
        ShowBonusInfo(militaryProps);
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_cabin_rebuild"),resetBtnLabelTrans_);
        ShowCrystalInfo(cabinInfo_.GetCrystals());
    }

    private void ShowCrystalInfo(Dictionary<int,CrystalItem> data){
        // Number of unlocked slots for the cabin level; slot n is locked when n exceeds it, so a
        // value of 2 locks slots 3 and 4.
        int userLevel = GlobalConfigManager.GetCrystalSlotUnlockNum(cabinInfo_.GetLevel());
        for(int i = 0;i < 4 ; i ++){
            // The dictionary must hold keys 1 to 4, because its indexer throws
            // KeyNotFoundException for a missing key; a null value shows an empty slot.
            ShowCrystal(data[i+1],crystalObjs[i],i+1 > userLevel,GlobalConfigManager.CabinCrystalSlotUnlockLevels[i]);
        }
    }

    private void ShowCrystal(CrystalItem item,GameObject crystalObj,bool isLock,int level){
        Transform labelTrans = crystalObj.transform.FindChild(LABEL_NAME);
        Transform iconTrans = crystalObj.transform.FindChild(ICON_NAME); 
        Transform lockTrans  = crystalObj.transform.FindChild(LOCK_NAME);
        if(item != null)
        {
            // The label shows the prop type followed by a plus sign and the value, colored with
            // NGUI color tags.
            NGUIUtility.SetLabelText(string.Format(CRYSTAL_ADD_FORMAT,item.GetBattleProp().GetPropTypeText(),item.GetBattleProp().GetValue()),labelTrans);
            NGUIUtility.SetSprite(item.GetIcon(),iconTrans,true);
            NGUITools.SetActive(iconTrans.gameObject,true);
        }else{
            NGUIUtility.SetLabelText(string.Empty,labelTrans);
            NGUITools.SetActive(iconTrans.gameObject,false);
        }
        NGUITools.SetActive(lockTrans.gameObject,isLock);
        // A locked slot's label is overwritten with the unlock-level notice, even when a crystal
        // is present.
        if(isLock){
            NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_unlock_level_notify"),level),labelTrans);
        }
    }
}
