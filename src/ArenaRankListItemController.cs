/*
 * Controls one row of the arena ranking list. Create clones the prefab, parents it and sets its z
 * to -1, then calls Init. Init stores the rank data and click callback and fills the labels
 * through RefreshInfo. The reward labels appear only when ArenaManager has a reward config for the
 * row's rank. OnHide passes this row to the callback set through SetHideCallback.
 */
using System;

using Boo.Lang;

using UnityEngine;

/// <summary>
/// Arena rank list item controller.
///用于每一行排行数据显示的控制器
/// </summary>
[System.Serializable]
public class ArenaRankListItemController : ListItemController
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Warfare/RankItem";

    public Transform nameTxt_;
    public Transform iconTrans_;
    public Transform rankTxt_;
    public Transform levelTxt_;
    // 胜者奖励
    public Transform diamondTxt_;
    // 进行战斗时的button
    public Transform playBtnLabel_;

    public Transform introLevelLabel_;
    public Transform introRewardDiamondLabel_;

    private ArenaRankData rankData_;
    private ICallable hideCallBack_;

    public static ArenaRankListItemController Create(GameObject preItem, ArenaRankData rankData, ICallable callback, GameObject parent)
    {
        // 创建资源
        GameObject itemObj = (GameObject)GameObject.Instantiate(preItem);
        NGUIUtility.SetParent(itemObj, parent);
        // Keeps the prefab's x and y and only forces z to -1.
        itemObj.transform.localPosition = new Vector3(itemObj.transform.localPosition.x, 
                                                      itemObj.transform.localPosition.y, -1);
        ArenaRankListItemController ariController = (ArenaRankListItemController)itemObj.GetComponent(typeof(ArenaRankListItemController));
        ariController.Init(rankData, callback);

        return ariController as ArenaRankListItemController;
    }

    public virtual ArenaRankData GetRankData()
    {
        return rankData_;
    }

    public virtual void SetHideCallback(ICallable hideCallBack)
    {
        hideCallBack_ = hideCallBack;
    }
    
    public virtual void OnHide(GameObject hideObject)
    {
        // Does nothing when no hide callback is set; otherwise the row itself is the only
        // argument.
        if (null != hideCallBack_)
            hideCallBack_.Call(new object[] { this });
    }

    public virtual void Init(ArenaRankData rankData, ICallable callback)
    {
        rankData_ = rankData;

        // callback_ is not declared in this class, so it is inherited from ListItemController.
        callback_ = callback;
        
        RefreshInfo ();
    }

    private void RefreshInfo()
    {
        NameIconHelper nameIconHelper = NameIconHelper.GetInstance();
        
        nameIconHelper.SetName(rankData_.name_, rankData_.nobility_, nameTxt_,false);
        nameIconHelper.SetIcon(rankData_.icon_, iconTrans_, false);

        // Of all the labels, only the rank label is checked for null, so a prefab may leave it
        // unassigned.
        if (rankTxt_ != null)
            NGUIUtility.SetLabelText("" + rankData_.rank_, rankTxt_);
        NGUIUtility.SetLabelText("" + rankData_.level_, levelTxt_);

        // 等级
        NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("basic_level_name") + ":", introLevelLabel_);
        
        // 着数量对应的奖励
        ArenaRewardConfig reward = ArenaManager.GetInstance().GetArenaReward(rankData_.rank_);
        // GetArenaReward returns null for a rank of 0 or less or above the table length. With a
        // 10-row table, rank 11 gets null and both reward labels are hidden.
        if (null != reward)
        {
            introRewardDiamondLabel_.gameObject.SetActive(true);

            diamondTxt_.gameObject.SetActive(true);
            NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("arena_rank_reward_diamond_intro") + ":", introRewardDiamondLabel_);   
            // money_ is the reward config's diamond amount.
            NGUIUtility.SetLabelText("" + reward.money_, diamondTxt_);
        }
        else
        {
            introRewardDiamondLabel_.gameObject.SetActive(false);
            diamondTxt_.gameObject.SetActive(false);
        }
    }
}
