/*
 * Fills one row of the arena battle log. Create clones a row prefab under a parent and calls Init.
 * Init stores the ArenaInfo, writes every label and the result sprite through RefreshContent, then
 * re-lays the labels with labelSort. OnReplay passes the same stored ArenaInfo to a
 * LogReplayHelper, so Init must run before the replay button is used.
 */
using UnityEngine;
using System;

[System.Serializable]
public class AreaInfoListItemController : ListItemController{
	/// <summary>
	/// Used as a separator: it is added after the time text and in front of the rank text.
	/// </summary>
	private const string TIME_FORMAT = "，";
	private const string WIN_SPRITE_NAME = "win";
	private const string LOSE_SPRITE_NAME = "lose";
	
	public Transform resultSprite;
	public Transform timeLabel;
	public Transform verbLabel;
	public Transform nameLabel;
	public Transform resultLabel;
	public Transform rankLabel;
	public Transform replayBtnLabel;

	public Transform labelTrans;
	//对齐方式
	public WidgetsSequence labelSort;
	private ArenaInfo arenaInfo_;

	/// <summary>
	/// The clone is re-parented with its prefab local position and scale kept, and is moved to z =
	/// -1 before its controller component is fetched and initialised.
	/// </summary>
	public static AreaInfoListItemController Create(GameObject preItemObj,ArenaInfo arenaInfo,GameObject parent){
		GameObject itemObj = (GameObject)GameObject.Instantiate(preItemObj);
		NGUIUtility.SetParent(itemObj,parent);
		
		AreaInfoListItemController item;
		itemObj.transform.localPosition = new Vector3(itemObj.transform.localPosition.x,itemObj.transform.localPosition.y,-1);
		item = (AreaInfoListItemController)itemObj.GetComponent(typeof(AreaInfoListItemController));
		item.Init(arenaInfo);
		
		return item;
	}

	public virtual void Init(ArenaInfo arenaInfo){
		// Clears the callback inherited from ListItemController, so a row carries no callback from
		// an earlier use.
		callback_ = null;
		arenaInfo_ = arenaInfo;
		RefreshContent();
		// Runs after RefreshContent, so the sequence is arranged around the label texts just
		// written.
		labelSort.Refresh();

	}

	public virtual void OnReplay(GameObject btnObject){
		LogReplayHelper helper = new LogReplayHelper(arenaInfo_, false);
		helper.OnReplay();
	}
	
	private void RefreshContent(){
		// The replay label and the time label are optional and are skipped when unassigned. The
		// verb label, name label, result sprite and result label must all be set.
		if (replayBtnLabel != null){
			SetLabelText("arena_info_btn_replay", replayBtnLabel);
		}

		if (arenaInfo_.IsAttack()){
			SetLabelText("arena_info_attack", verbLabel);
		}else{
			SetLabelText("arena_info_defend", verbLabel);
		}
		
		NGUIUtility.SetLabelText(arenaInfo_.GetEnemyName(), nameLabel);

		if (timeLabel != null){
			var timeInfoText = HTUtility.GetTimeInfoText(arenaInfo_.GetCreatedTime());
			string timeText = timeInfoText + TIME_FORMAT;
			NGUIUtility.SetLabelText(timeText, timeLabel);
		}
		
		string resultSpriteName = arenaInfo_.IsWinForMe() ? WIN_SPRITE_NAME : LOSE_SPRITE_NAME;
		NGUIUtility.SetSprite(resultSpriteName, resultSprite);
		string resultString = arenaInfo_.IsWinForMe() ? "basic_success" : "basic_fail";
		resultString = LanguageManager.GetInstance().GetText(resultString);
		string rankString = LanguageManager.GetInstance().GetText("arena_info_rank_nochange");
		// The rank text changes in only two cases. In the first, an attack was won and the final
		// rank is below the last rank: last 20 and final 15 gives "arena_info_rank" formatted with
		// the final rank string. In the second, a defence was lost and the final rank is above the
		// last rank. Every other outcome keeps the no-change text.
		if (arenaInfo_.IsAttack() && arenaInfo_.IsWinForMe()){
			if (arenaInfo_.GetFinalRank() < arenaInfo_.GetLastRank()){
				rankString = LanguageManager.GetInstance().GetText("arena_info_rank");
				rankString = string.Format(rankString, arenaInfo_.GetFinalRankStr());
			}
		}else if (!arenaInfo_.IsAttack() && !arenaInfo_.IsWinForMe()){
			if (arenaInfo_.GetFinalRank() > arenaInfo_.GetLastRank()){
				rankString = LanguageManager.GetInstance().GetText("arena_info_rank_down");
				rankString = string.Format(rankString, arenaInfo_.GetFinalRankStr());
			}
		}
		
		NGUIUtility.SetLabelText(resultString, resultLabel);
		if (rankLabel != null){
			// The separator that follows the time text is placed in front of the rank text here.
			NGUIUtility.SetLabelText(TIME_FORMAT  + rankString, rankLabel);
		}
	}

	private void SetLabelText(string key,Transform label){
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
	}
	
	
}
