/*
 * Fills one row of the fishing lobby for a single scene. The left side shows the scene's name,
 * image, rewards and remaining plays. The center shows the current best player and the player's
 * own score. The right side shows either last week's champion or a reward claim button. InitItems
 * sets the fixed texts from the scene config once, and RefreshRank runs on each rank update to
 * overlay the running and reward states. OnRequstReward sends the claim, and OnReward or the
 * handled failures switch the right side back to the best-score view.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class FishSceneItemController : ListItemController{
	public LeftSide leftSide;
	public CenterSide center;
	public RightSide rightSide;

	private FishSceneConfig fishSceneConfig_;
	private FishRankData rankData_;
	private FishLastWeekRank lastWeekRank_;

	private bool isOpen_;

	public static FishSceneItemController Create (GameObject preItemObj, FishSceneConfig fishSceneConfig, ICallable callback,  GameObject parent) {
		GameObject obj = (GameObject)GameObject.Instantiate(preItemObj);
		NGUIUtility.SetParent(obj, parent);
		
		FishSceneItemController itemController;
		int depth = -1;
		// Keeps the prefab's x and y but forces local z to -1.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y, depth);
		itemController = obj.GetComponent<FishSceneItemController>();
		itemController.Init(fishSceneConfig, callback);
		return itemController;
	}
	public virtual void Init (FishSceneConfig fishSceneConfig, ICallable callback) {
		callback_ = callback;
		fishSceneConfig_ = fishSceneConfig;
		InitItems();
	}
	public virtual void InitItems () {
		leftSide.InitNull();
		leftSide.sceneNameTxt.text = LanguageManager.GetInstance().GetText(GlobalConfig.GetSceneName(fishSceneConfig_.id_));
		leftSide.rewardIntroLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_reward_intro");

		leftSide.rewardNumIntro.Refresh(fishSceneConfig_.addCoin_, fishSceneConfig_.addMoney_);
		NGUIUtility.SetSprite(GlobalConfig.GetSceneImage(fishSceneConfig_.id_), leftSide.bg.transform);

		leftSide.availableLabel.text = string.Empty;
		leftSide.sceneIntroLabel.text = LanguageManager.GetInstance().GetText(GlobalConfig.GetSceneIntro(fishSceneConfig_.id_));

		center.InitNull();
		center.bestScoreLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_high_score");
		center.myScoreLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_score");
		center.startFishLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_start_btn");

		rightSide.InitNull();
		rightSide.bestScoreLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_score");
		rightSide.rewardNumIntro.Refresh(fishSceneConfig_.addCoin_, fishSceneConfig_.addMoney_);
		rightSide.rewardGetLabel.text = LanguageManager.GetInstance().GetText("arena_reward_btn");
	}
	public virtual void RefreshRank (FishRankData rankData, FishLastWeekRank lastWeekRank) {
		lastWeekRank_ = lastWeekRank;
		// With free plays left, the label shows the count. At zero, it shows the money price of
		// the next paid play, which depends on buyCount_.
		if(rankData.availableCount_ >0){
			string displayText = string.Format(LanguageManager.GetInstance().GetText("dialog_fish_remain"), rankData.availableCount_);
			leftSide.availableLabel.text = displayText;
		}else{
			string displayText = string.Format(LanguageManager.GetInstance().GetText("dialog_fish_extra_require"), fishSceneConfig_.GetCountCostMoney(rankData.buyCount_));
			leftSide.availableLabel.text = displayText;
		}
		int sceneId = fishSceneConfig_.id_;
		bool isRunning = FishRankManager.GetInstance().GetIsRunning(sceneId);
		// A running game overrides the remaining-plays text and relabels the start button as
		// continue.
		if(isRunning){
			leftSide.availableLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_running");
			center.startFishLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_continue_btn");
		}
		// A zero icon means there is no best player yet. InitNull then shows the placeholder and
		// clears the texts, which the lines below refill.
		if(rankData.icon_!=0){
			center.nullIcon.SetActive(false);
			center.bestIcon.gameObject.SetActive(true);
		}else{
			center.InitNull();
		}
		NameIconHelper helper = new NameIconHelper();
		helper.SetName(rankData.name_, rankData.nobility_, center.bestNameTxt.transform, false);
		helper.SetIcon(rankData.icon_, center.bestIcon.transform, false);
		center.myScoreTxt.text = rankData.myScore_.ToString();
		center.bestScoreTxt.text = rankData.fishScore_.ToString();

		// The claim button opens only when this player was last week's champion and has not yet
		// claimed. isOpen_ keeps repeated refreshes from replaying OpenDirect.
		if(lastWeekRank.id_ == PlayerInfo.GetInstance().GetUserId() && !lastWeekRank.isReceived_){
			if(!isOpen_){
				rightSide.rewardNumIntro.rewardObj.SetActive(true);
				rightSide.bestScoreObj.SetActive(false);
				rightSide.rewardBtnAnim.OpenDirect();
				isOpen_ = true;
			}
		}else{
			OnShowBestScore();
		}
		// This label depends only on being champion, so a champion who has already claimed still
		// sees the reward text.
		if(lastWeekRank.id_ == PlayerInfo.GetInstance().GetUserId()){
			rightSide.rewardLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_champion_reward");
		}else{
			rightSide.rewardLabel.text = LanguageManager.GetInstance().GetText("dialog_fish_champion_intro");
		}
	}
	public virtual void OnRequstReward () {
		// Repeats the checks from RefreshRank. A full coin balance only shows a tip and sends
		// nothing.
		if(lastWeekRank_.id_ != PlayerInfo.GetInstance().GetUserId()){
			return;
		}
		if(lastWeekRank_.isReceived_){
			return;
		}
		bool isCoinFull = PlayerInfo.GetInstance().IsCoinFull();
		if(isCoinFull){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_coin_full_notify"));
			return;
		}
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FISH_GET_REWARD, OnReward, OnRewardFail);
		cmd.AddField ("gpId", PlayerInfo.GetInstance().GetUserId());
		cmd.AddField ("sceneId", fishSceneConfig_.id_);
		SocketManager.GetInstance().Send(cmd);
	}
	public virtual int GetSceneId () {
		return fishSceneConfig_.id_;
	}
	public virtual FishSceneConfig GetSceneConfig () {
		return fishSceneConfig_;
	}
	public virtual void OnReward (JsonValue json) {
		NetUtility.ProcessCurrency(json, true);
		// Marks the claim as received locally, so later RefreshRank calls with this same entry
		// keep the button closed.
		StartCoroutine(rightSide.rewardBtnAnim.PlayRevertAnimation());
		isOpen_ = false;
		lastWeekRank_.isReceived_ = true;
		OnShowBestScore();
	}
	public virtual void OnRewardFail (JsonValue json) {
		int statusCode = NetUtility.GetStatusCode(json);
		// Two status codes are treated like a completed claim, with a no-reward tip. Any other
		// code leaves the button open and the claim unmarked, so it can be sent again.
		if(statusCode == 10000){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_no_reward_info"));
			StartCoroutine(rightSide.rewardBtnAnim.PlayRevertAnimation());
			isOpen_ = false;
			lastWeekRank_.isReceived_ = true;
			OnShowBestScore();
		}else if(statusCode == 2200){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_arena_no_reward_info"));
			StartCoroutine(rightSide.rewardBtnAnim.PlayRevertAnimation());
			isOpen_ = false;
			lastWeekRank_.isReceived_ = true;
			OnShowBestScore();
		}
	}
	/// <summary>
	/// Replaces the reward view with last week's champion name and score.
	/// </summary>
	private void OnShowBestScore(){
		NameIconHelper helper = new NameIconHelper();
		rightSide.rewardNumIntro.rewardObj.SetActive(false);
		rightSide.bestScoreObj.SetActive(true);
		helper.SetName (lastWeekRank_.name_, lastWeekRank_.nobility_, rightSide.bestNameTxt.transform, false);
		rightSide.bestScoreTxt.text = lastWeekRank_.fishScore_.ToString();
	}

	[Serializable]
	public class LeftSide{
		public UILabel sceneNameTxt;
		public UILabel rewardIntroLabel;
		public RewardNumIntro rewardNumIntro;
		public UISprite bg;
		public UILabel sceneIntroLabel;
		public UILabel availableLabel;

		public virtual void InitNull(){
			availableLabel.text = string.Empty;
		}
	}
	[Serializable]
	public class CenterSide{
		public UILabel bestScoreLabel;
		public UILabel myScoreLabel;
		public UILabel startFishLabel;
		public UISprite bestIcon;
		public UILabel bestNameTxt;
		public UILabel bestScoreTxt;
		public UILabel myScoreTxt;
		public GameObject nullIcon;

		/// <summary>
		/// Empties the best-player area and shows the placeholder in place of the player icon.
		/// </summary>
		public virtual void InitNull(){
			nullIcon.SetActive(true);
			bestIcon.gameObject.SetActive(false);
			bestNameTxt.text = string.Empty;
			bestScoreTxt.text = string.Empty;
			myScoreTxt.text = string.Empty;
		}
	}
	[Serializable]
	public class RightSide{
		public UILabel rewardLabel;
		public RewardNumIntro rewardNumIntro;
		public GameObject bestScoreObj;
		public UILabel bestScoreLabel;
		public UILabel bestScoreTxt;
		public UILabel bestNameTxt;
		public RobBtnAnimation rewardBtnAnim;
		public UILabel rewardGetLabel;

		public virtual void InitNull(){
			rewardLabel.text = string.Empty;
			bestNameTxt.text = string.Empty;
			bestScoreTxt.text = string.Empty;
		}
	}
	[Serializable]
	public class RewardNumIntro{
		public GameObject rewardObj;
		public UILabel diamondTxt;
		public UILabel coinTxt;

		/// <summary>
		/// Coins above 10000 are shown in whole units of 10000 with a W suffix, rounded down: 25000
		/// shows 2W, while exactly 10000 shows 10000.
		/// </summary>
		public virtual void Refresh(int coin, int diamond){
			if(coin>10000){
				coinTxt.text = coin/10000 + "W";
			}else{
				coinTxt.text = coin.ToString();
			}
			diamondTxt.text = diamond.ToString();
		}
	}
}
