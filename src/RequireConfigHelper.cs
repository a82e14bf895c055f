/*
 * Checks a RequireConfig against the current player's level, VIP level, story progress and money.
 * It also builds the message shown when a requirement fails. In editor mode both permission checks
 * return true.
 */
using UnityEngine;

[System.Serializable]
public class RequireConfigHelper{
	protected const string NO_ENOUGH_DIALOG = "{0}, {1}{2}{3}!";

	private bool isEditorMode_;
	
	public RequireConfigHelper(){
	}
	
	public RequireConfigHelper(bool isEditorMode){
		isEditorMode_ = isEditorMode;
	}
	
	public virtual bool IsPermitUse(RequireConfig config){
		// Use also requires moneyType_ to be zero or below. The story requirement is met only when
		// the config's story id is strictly below the player's.
		return !isEditorMode_ ? (config.moneyType_ <= 0) && (config.limitLevel_ <= PlayerInfo.GetInstance().GetLevel())
				&& (config.vipLevel_ <= PlayerInfo.GetInstance().GetVipLevel())
				&& config.storyId_ < PlayerInfo.GetInstance().GetStoryId()
				: true;
	}
	
	/// <summary>
	/// Applies the same checks as IsPermitUse except the money type condition.
	/// </summary>
	public virtual bool IsPermitBuy(RequireConfig config){
		return !isEditorMode_ ? (config.limitLevel_ <= PlayerInfo.GetInstance().GetLevel())
			&& (config.vipLevel_ <= PlayerInfo.GetInstance().GetVipLevel())
				&& config.storyId_ < PlayerInfo.GetInstance().GetStoryId()
				: true;
	}

	public virtual string GetNoEnoughText(RequireConfig config){
		// The checks run in the order level, money, VIP, story, and only the first failure is
		// reported; null means every requirement is met. For example, limitLevel_ 10 with player
		// level 5 fills the template with the level text, the require text, 10 and an empty fourth
		// part.
		string result = NO_ENOUGH_DIALOG;

		string requireText = LanguageManager.GetInstance().GetText("basic_require");
		if (config.limitLevel_ > PlayerInfo.GetInstance().GetLevel()){
			string levelText = LanguageManager.GetInstance().GetText("basic_no_enough_player_level");
			result = string.Format(result, levelText, requireText, config.limitLevel_, string.Empty);
		}else if(!MoneyTypeHelper.CheckEnough(config.moneyType_, config.moneyCount_)){
			string noEnoughText = MoneyTypeHelper.GetMoneyTypeNoEnough(config.moneyType_);
			string moneyTypeName = MoneyTypeHelper.GetMoneyTypeName(config.moneyType_);
			result = string.Format(result, noEnoughText,requireText, config.moneyCount_,moneyTypeName);
		}else if (config.vipLevel_ > PlayerInfo.GetInstance().GetVipLevel()){
			string vipText = LanguageManager.GetInstance().GetText("basic_no_enough_vip_level");
			result = string.Format(result, vipText , requireText, config.vipLevel_,string.Empty);
		}else if(config.storyId_ >= PlayerInfo.GetInstance().GetStoryId()){
			// The story branch formats its own localised template with the chapter name and the
			// story index instead of NO_ENOUGH_DIALOG.
			string storyText = LanguageManager.GetInstance().GetText("dialog_no_enough_story");
			int chapterId = TranscriptManager.GetInstance().CalChapterId(config.storyId_);
			string chapterName = LanguageManager.GetInstance().GetText(GlobalConfig.GetChapterName(chapterId));
			int index = TranscriptManager.GetInstance().CalStoryIndex(config.storyId_);
			result = string.Format(storyText, chapterName, index.ToString());
		}else{
			result = null;
		}
		
		return result;
	}
}
