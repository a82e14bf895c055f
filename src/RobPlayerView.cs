/*
 * Shows a plunder player on top of the shared ability view: a rank label, a converted plunder-coin
 * count and the "up" markers for a bonus rate. SetIsMine must be called before RefreshContent,
 * because it decides whether a high rank is shown exactly or capped.
 */
using System;
using UnityEngine;

[Serializable]
public class RobPlayerView : AbilityView
{
	public Transform rankLabelTrans;
	public Transform rankTrans;
	public Transform robCoinLabelTrans;
	public Transform robCoinCountTrans;
	public GameObject[] upSprites;
	
	protected bool isMine_ = false;
	protected RobPlayerInfo robPlayerInfo_;
	
	public virtual void RefreshContent(RobPlayerInfo robPlayerInfo)
	{
		// A rate of 1 counts as no bonus, so the up markers are hidden.
		RefreshContent(robPlayerInfo, 1);
	}
	
	public virtual void RefreshContent(RobPlayerInfo robPlayerInfo, float addRate)
	{
		robPlayerInfo_ = robPlayerInfo;
		base.RefreshContent(robPlayerInfo, addRate);
		
		//设置排名
		if (rankLabelTrans != null)
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("rob_rank_name"), rankLabelTrans);
			String text = robPlayerInfo.GetRank().ToString();
			// Other players ranked beyond the limit show the cap with a plus sign; for example,
			// with a limit of 100, rank 150 shows as "100+". The player's own rank is always shown
			// exactly.
			if (!isMine_ && robPlayerInfo.GetRank() > GlobalConfigManager.RobRankLimitCount)
				text = GlobalConfigManager.RobRankLimitCount + "+";
			NGUIUtility.SetLabelText(text, rankTrans);
		}
		
		if (robCoinLabelTrans != null)
		{
			NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("rank_list_rob_point_name")), robCoinLabelTrans);
			// The stored coin value goes through GlobalConfig.CalRobCoin before display;
			// robCoinCountTrans is used only when the label transform is set.
			NGUIUtility.SetLabelText(GlobalConfig.CalRobCoin(robPlayerInfo.GetRobCoin()).ToString(), robCoinCountTrans);
		}
		
		if(upSprites != null) {
			// The up markers turn on only for a rate strictly above 1.
			if (addRate > 1) {
				foreach(GameObject ui in upSprites) {
					ui.SetActive(true);
				}
			} else {
				foreach(GameObject ui in upSprites) {
					ui.SetActive(false);
				}
			}
		}
	}
	
	public virtual void SetIsMine(bool isMine)
	{
		isMine_ = isMine;
	}
	
}
