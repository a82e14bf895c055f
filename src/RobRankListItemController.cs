/*
 * Shows one row of the plunder ranking: name with nobility, icon, rank, level and converted
 * plunder coin. Create instantiates the row prefab under a parent and then runs Init, which stores
 * the data and fills the labels.
 */
using System;
using UnityEngine;

[Serializable]
public class RobRankListItemController : MonoBehaviour
{
	public UILabel nameTxt_;
	public UILabel rankTxt_;
	public UILabel levelTxt_;
	public UILabel coinTxt_;
	public Transform iconTrans_;
	public UILabel introLevelLabel_;
	public UILabel introCoinLavel_;
	
	ArenaRankData rankData_;
	
	public static RobRankListItemController Create(GameObject preItem, ArenaRankData rankData, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(preItem);
		NGUIUtility.SetParent(go, parent);
		
		// Setting the local z to -1 keeps the row's depth fixed after reparenting.
		int rankListItemDepth = -1;
		Vector3 pos = go.transform.localPosition;
		go.transform.localPosition = pos = new Vector3(pos.x, pos.y, rankListItemDepth);
		
    	RobRankListItemController controller = (RobRankListItemController)go.GetComponent(typeof(RobRankListItemController));
		controller.Init(rankData);
		return controller;
	}

    public virtual void Init(ArenaRankData rankData)
    {
        rankData_ = rankData;
        RefreshInfo();
    }

    private void RefreshInfo()
    {
        introCoinLavel_.text = LanguageManager.GetInstance().GetText("rank_list_rob_point_name") + ":";
        introLevelLabel_.text = LanguageManager.GetInstance().GetText("basic_level_name") + ":";

        NameIconHelper nameIconHelper = new NameIconHelper();
        nameIconHelper.SetName(rankData_.name_, rankData_.nobility_, nameTxt_.transform, false);
        nameIconHelper.SetIcon(rankData_.icon_, iconTrans_, false);

        // The rank label is optional and skipped when unset; every other label is dereferenced.
        if (rankTxt_ != null)
            rankTxt_.text = rankData_.rank_.ToString();
        levelTxt_.text = rankData_.level_.ToString();
        // The stored coin value is converted through GlobalConfig.CalRobCoin, the same as in
        // RobPlayerView.
        coinTxt_.text = GlobalConfig.CalRobCoin(rankData_.coin_).ToString();
    }
}
