/*
 * Drives the rob tab: it shows the player's own rob data, lets them pay coins to look up one
 * enemy, attack that enemy and buy back rob attempts. Create loads the panel prefab and calls
 * Init. ActiveTab and OnResume go through StartTab, which either asks the server for fresh rob
 * info or refreshes from local RobManager data. RefreshLocalInfo then picks a RobState, and
 * SetState switches the visible widgets to match. Update checks the state every frame: a found
 * enemy expires 120 time units after the query, and the noTime state ends once RobManager permits
 * robbing again. The held enemy, state_ and lastQueryTime_ are shared by the query, rob and timer
 * code.
 */
using UnityEngine;
using System;

[Serializable]
public class RobController : TabItemController {
	
	[Serializable]
	public enum RobState:int {
		start=0,
		fetchNet=1,
		noCandidate=2,hasCandidate=3,
		noTime=4,
	}
	
	const string SAILOR_TOKEN_PREFIX = "token_";
	
    [NonSerialized]
    private const string ROB_PATH = "GUI/Warfare/Pirate/RobPanel";
	
	public RobPlayerView myRobPlayerView_;
	public RobEnemyView enemyRobPlayerView_;
	
	public Transform rankListBtnTrans_;
	public LanroRaU3dAnim queryBtnAnim_;
	public Transform queryBtnLabelTrans_;
	public Transform queryFeeLabelTrans_;
	public LanroRaU3dAnim upBtnAnim_;
	public Transform robBtnLabelTrans_;
	public Transform robBtnTimeLabelTrans_;
	public Transform robSpeedupLabelTrans_;
	
	public Transform btnIntroLabelTrans_;
	public Transform remainCountLabel_;
	
	public GameObject enemyInfoBar_;
	public GameObject[] robInfoSimpleObjects_;
	public GameObject preRobInfoSimpleItem_;
	public GameObject preRobInfoItem_;
	
	public GameObject propInfoBar_;
	public GameObject nullIcon_;

	public GameObject robSpeedupObj_;
	public GameObject robObj_;
	
	public GameObject myDataObj_;
	
	private RobEnemyInfo enemyRobPlayerInfo_ = null;
	
	/// <summary>
	/// Set when an enemy query succeeds; Update measures the 120-unit candidate window from it
	/// using GameManager's current time.
	/// </summary>
	private long lastQueryTime_ = 0;
	
	private bool isPermitRob_ = true;
		
	private RobTabController robTabPanel_;

	/// <summary>
	/// SetState compares against this value and skips work when it is unchanged, so StartTab writes
	/// start directly to force the next SetState to apply its layout.
	/// </summary>
	public RobState state_;
	
	public RobController() {
		state_ = RobState.start;
	}
	
	/// <summary>
	/// Requires the prefab at ROB_PATH to carry a RobController on its root object; Init runs
	/// before the controller is returned.
	/// </summary>
	public static RobController Create(RobTabController robTabPanel) 
	{
		GameObject obj = GameObject.Instantiate(Resources.Load(ROB_PATH)) as GameObject;
		RobController robController = obj.GetComponent<RobController>();
		robController.Init(robTabPanel);
		return robController;
	}
	
	private void SetLabelText(string key, Transform label) {
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(key), label);
		
	}

	/// <summary>
	/// Drops any held enemy and fills the static labels. The fee label shows the coin cost of one
	/// enemy search. The prop bar is hidden and the empty icon shown, which matches the noCandidate
	/// look before any state is set.
	/// </summary>
	public virtual void Init(RobTabController robTabPanel)
	{		
		robTabPanel_ = robTabPanel;
		enemyRobPlayerInfo_ = null;
		
		SetLabelText("rob_rank_List_name", rankListBtnTrans_);
		
		SetLabelText("rob_no_enemy_info", btnIntroLabelTrans_);
		
		SetLabelText("rob_query_btn_name", queryBtnLabelTrans_);
		SetLabelText("rob_btn_name", robBtnLabelTrans_);
		SetLabelText("dialog_rob_speedup_btn", robSpeedupLabelTrans_);
		
		NGUIUtility.SetLabelText(GlobalConfigManager.CoinNumOfPillageSearch.ToString(), queryFeeLabelTrans_);

		propInfoBar_.SetActive(false);
		
		nullIcon_.SetActive(true);
		
	}
	
	/// <summary>
	/// myDataObj_ stays hidden until RefreshLocalInfo shows it, which happens either directly in
	/// StartTab or after the fetch reply arrives.
	/// </summary>
	public override void ActiveTab() {
		
		gameObject.SetActive(true);

		base.ActiveTab();
		
		myDataObj_.SetActive(false);

		StartTab();
	}
	
	/// <summary>
	/// Clears RobManager's list of enemies already seen and drops the held enemy, so reopening the
	/// tab starts with no candidate.
	/// </summary>
	public override void InActiveTab() {
		
		base.InActiveTab();
		
		RobManager.GetInstance().ClearPreEnemies();

		gameObject.SetActive(false);
		
		enemyRobPlayerInfo_ = null;
		
		queryBtnAnim_.gameObject.SetActive(false);
		upBtnAnim_.gameObject.SetActive(false);

	}
	
	public override void End() {
		
		queryBtnAnim_.gameObject.SetActive(false);
		upBtnAnim_.gameObject.SetActive(false);
		
	}
	
	/// <summary>
	/// Layouts are applied only on a real change of state, because an equal state returns at once.
	/// Setting fetchNet sends a request and changes no widgets. start has no case, so it is only
	/// recorded. state_ is written after the switch, and each case reads nothing from it.
	/// </summary>
	public virtual void SetState(RobState state) {
		
		if (state_ == state) {
			
			return;
		}
		
		switch(state) {
			
		case(RobState.fetchNet):
			
			OnRequestFetchRobInfo();
			
			break;
			
		case(RobState.noCandidate):
			
			propInfoBar_.SetActive(false);
			robSpeedupObj_.SetActive(false);
			robObj_.SetActive(false);

			upBtnAnim_.PlayAnimation(true);
			queryBtnAnim_.PlayAnimation(false);
			
			nullIcon_.SetActive(true);

			SetLabelText("rob_no_enemy_info", btnIntroLabelTrans_);

			break;
			
		case(RobState.hasCandidate):
			
			propInfoBar_.SetActive(true);
			robSpeedupObj_.SetActive(false);
			robObj_.SetActive(true);
			
			upBtnAnim_.PlayAnimation(false);
			queryBtnAnim_.PlayAnimation(false);
			
			nullIcon_.SetActive(false);
			
			SetLabelText("rob_no_enemy_info", btnIntroLabelTrans_);

			break;
			
		case(RobState.noTime):
			
			propInfoBar_.SetActive(false);
			robSpeedupObj_.SetActive(true);
			robObj_.SetActive(false);
			
			upBtnAnim_.PlayAnimation(false);
			queryBtnAnim_.PlayAnimation(true);
			
			nullIcon_.SetActive(false);
			
			SetLabelText("rob_skill_btn_intro_name", btnIntroLabelTrans_);

			break;
			
		}
		
		state_ = state;
		
	}
	
	/// <summary>
	/// Shows the player's own data and then picks the state. noTime wins when RobManager forbids
	/// robbing; otherwise the choice depends on whether an enemy is held. The defend log bar is
	/// refreshed last.
	/// </summary>
	private void RefreshLocalInfo() {
		
		myDataObj_.SetActive(true);

		RobPlayerInfo robPlayerInfo = RobManager.GetInstance().GetMyRobPlayerInfo();
		
		robPlayerInfo.RefreshMySelf();
		
		myRobPlayerView_.SetIsMine(true);
		myRobPlayerView_.RefreshContent(robPlayerInfo);

		if(false == RobManager.GetInstance().IsPermitRob()) {
			
			SetState(RobState.noTime);
			
		} else {
			
			if(null == enemyRobPlayerInfo_) {
				
				SetState(RobState.noCandidate);
				
			} else {
				
				SetState(RobState.hasCandidate);
				
			}
			
		}
		
		robTabPanel_.RefreshRobInfoBar(RobManager.GetInstance().GetDefendRobLogInfoList(), robInfoSimpleObjects_);
		
	}
	
	/// <summary>
	/// The request carries the time of the last fetch from RobManager. Only a success callback is
	/// registered, so the state stays fetchNet until OnFetchRobInfo runs.
	/// </summary>
	private void OnRequestFetchRobInfo() {
		
		Debug.Log("fetch rob info ");
		
		SocketNetCommand netCommand = new SocketNetCommand((short)GameRequest.RqFetchRobInfo, OnFetchRobInfo);
		netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
		netCommand.AddField("lastLogTime", RobManager.GetInstance().GetLastFetchTime());
		
		SocketManager.GetInstance().Send(netCommand);
		
	}
		
	/// <summary>
	/// Stores the reply in RobManager and saves it, then calls RefreshLocalInfo. That moves the
	/// state out of fetchNet and redraws the info bar again.
	/// </summary>
	public virtual void OnFetchRobInfo(JsonValue json) {
		
		RobManager.GetInstance().FetchNow(json);
		
		robTabPanel_.RefreshRobInfoBar(RobManager.GetInstance().GetDefendRobLogInfoList(), robInfoSimpleObjects_);
		
		RobManager.GetInstance().Save();
		
		RefreshLocalInfo();
		
	}
	
	/// <summary>
	/// Example: a query at time 1000 checked at 1085 gives passTime 85, so the label reads 35. At
	/// 1121, passTime is 121, so the enemy is dropped and the state becomes noCandidate.
	/// </summary>
	public virtual void Update() {
		
		//fresh info
		NGUIUtility.SetLabelText(GetUpIntro(), remainCountLabel_);
		
		if(state_ == RobState.hasCandidate) {
			int passTime = (int)(GameManager.GetInstance().GetCurrentTime() - lastQueryTime_);
			if(passTime > 120) {
				enemyRobPlayerInfo_ = null;
				SetState(RobState.noCandidate);
			} else {
				NGUIUtility.SetLabelText((120 - passTime).ToString(), robBtnTimeLabelTrans_);
			}
			
		} else if(state_ == RobState.noTime) {
			
			if(RobManager.GetInstance().IsPermitRob()) {
				SetState(RobState.noCandidate);
			}
			
		}
		
	}
	
	/// <summary>
	/// Example: a recover time of 3700 and a current time of 100 give 3600 seconds, which TimeSpan
	/// prints as 01:00:00. In noTime only this recovery text is shown. A guarded enemy shows the
	/// guard text. Otherwise the remaining count is shown, with the recovery text added only while
	/// the available count is below MaxTimesOfPillage.
	/// </summary>
	private string GetUpIntro() {

		string remainText = GetRemainCountText();
		
		TimeSpan ts = TimeSpan.FromSeconds(RobManager.GetInstance().GetRecoverTime() - GameManager.GetInstance().GetCurrentTime());	
		string recoverTimeText = LanguageManager.GetInstance().GetText("rob_next_time_name");
		recoverTimeText = string.Format(recoverTimeText, ts.ToString());

		string introText = null;
		if(state_ != RobState.noTime) {
						
			if(null != enemyRobPlayerInfo_ && enemyRobPlayerInfo_.IsGuard()) {
				introText = OnGetGuardStr();
			} else {
				if(PlayerInfo.GetInstance().GetRobAvailableCount() >= GlobalConfigManager.MaxTimesOfPillage) {
					introText = remainText;
				} else {
					introText = remainText + ", " + recoverTimeText;
				}
				
			}
						
		} else {
			introText = recoverTimeText;
		}
		
		return introText;
		
	}
	
	//on query
	public virtual void OnQueryEnemy() {
		
		//check state
		if(state_ == RobState.noTime) {
			// No query is possible in noTime. The coin check below is made only on the client; the
			// coins themselves are deducted in OnRequestQueryEnemy once the server answers.
			return;
		}
		
		if(PlayerInfo.GetInstance().GetCoin() < GlobalConfigManager.CoinNumOfPillageSearch) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
			
		} else {
			
			SocketNetCommand netCommand = new SocketNetCommand((short)GameRequest.RqPillageEnemy, OnRequestQueryEnemy, OnFailQueryEnemy);
			netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
			// Sends the enemies already seen this session, taken from RobManager, along with the
			// request.
			netCommand.AddField("preGpIds", RobManager.GetInstance().GetPreEnemiesJson());
			SocketManager.GetInstance().Send(netCommand);
			
		}
		
	}

	/// <summary>
	/// Builds the enemy from the reply's player object and records it as seen. It then charges the
	/// search fee locally and restarts the 120-unit window. If a candidate was already held,
	/// SetState returns early, but the enemy view and timer are still updated.
	/// </summary>
	public virtual void OnRequestQueryEnemy(JsonValue json) {

		enemyRobPlayerInfo_ = new RobEnemyInfo();	
		
		enemyRobPlayerInfo_.InitEnemy(json.Get("player"));
		
		RobManager.GetInstance().AddEnemyInfo(enemyRobPlayerInfo_);
		
		enemyRobPlayerView_.RefreshContent(enemyRobPlayerInfo_);
		
		//cost query money
		PlayerInfo.GetInstance().CostCoin(GlobalConfigManager.CoinNumOfPillageSearch);
		
		lastQueryTime_ = GameManager.GetInstance().GetCurrentTime();
		
		//SCORE show ui tip
		WeakTipManager.GetInstance().DecCoin(GlobalConfigManager.CoinNumOfPillageSearch);
		
		SetState(RobState.hasCandidate);
		
	}
	
	/// <summary>
	/// 1031 gets its own tip here. The code is then passed to OnNetNoPermitRob, which deals only
	/// with 1040.
	/// </summary>
	public virtual void OnFailQueryEnemy(JsonValue json) {

		int statusCode = NetUtility.GetStatusCode(json);
		
		if(statusCode == 1031) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_no_found_enemy"));
			
		} 
		
		OnNetNoPermitRob(statusCode);
		
	}
	
	/// <summary>
	/// On 1040 the available count is forced to 0 and RefreshLocalInfo runs again, so the layout is
	/// chosen anew from RobManager.IsPermitRob.
	/// </summary>
	public virtual void OnNetNoPermitRob(int statusCode) {
		
		if(statusCode == 1040) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_no_enough_count"));
			
			PlayerInfo.GetInstance().SetRobAvailableCount(0);
			
			RefreshLocalInfo();
			
		}
		
	}
	
	//on rob
	public virtual void OnRob() {
		
		//check is loading
		if(HTSceneManager.GetInstance().IsLoadingScene()) {
			// No rob is started while a scene is loading.
			return;
		}
		
		// While the player's own shield time has not passed, a confirmation is shown first.
		// Confirming calls OnRequestRob, and no cancel callback is given. The button animations
		// are hidden while the dialog is open.
		if(GameManager.GetInstance().GetCurrentTime() < PlayerInfo.GetInstance().GetShiledTime()) {
			
			UIConfirmController.CreateWithText(OnRequestRob, null, LanguageManager.GetInstance().GetText("dialog_rob_shield_finish"));

			queryBtnAnim_.gameObject.SetActive(false);
		    upBtnAnim_.gameObject.SetActive(false);

			
		} else {
			
			OnRequestRob();
			
		}
		
	}
	
	public virtual void OnRequestRob() {

		// The held enemy may have been dropped while a confirmation was open; nothing is sent then.
		if(null == enemyRobPlayerInfo_) {
			return;
		}
		// The server gets the target's id and the ids of the sailor tokens shown for that enemy,
		// in list order.
		SocketNetCommand netCommand = new SocketNetCommand((short)GameRequest.RqPillageReady, OnRobSuccess, OnRobFail);
		netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
		netCommand.AddField("targetGpId", enemyRobPlayerInfo_.GetUserId());
		netCommand.AddField("sailorTokens", enemyRobPlayerInfo_.GetSailorTokensJson());
		SocketManager.GetInstance().Send(netCommand);
		
	}
	
	/// <summary>
	/// Applies the coin gain, available count and recover time from the reply, then clears the
	/// seen-enemy list.
	/// </summary>
	public virtual void OnRobSuccess(JsonValue json) {
		
		int addCoin = json.Get("addCoin").GetInt();
		PlayerInfo.GetInstance().AddCoin(addCoin);
		
		RobManager.GetInstance().SetAvailableCount(json.Get("availableCount").GetInt());
		RobManager.GetInstance().SetRecoverTime(json.Get("recoverTime").GetLong());
		
		RobPlayerInfo robPlayerInfo = RobManager.GetInstance().GetMyRobPlayerInfo();
		robPlayerInfo.AddRobCoin(addCoin);

		//avoid rob same player		
		RobManager.GetInstance().ClearPreEnemies();
		
		//for local rob log
		json.Add("createdAt", GameManager.GetInstance().GetCurrentTime());
		json.Add("lossCoin", addCoin);

		//for local rob log token
		JsonValue tokensJson = JsonValue.Array();
		RewardInfo rewardInfo = new RewardInfo();
		rewardInfo.Init(json);
		if(rewardInfo.HasExtraItems()) {
			
			foreach(KnapsackItem item in rewardInfo.GetItems()) {
				
				if(item.IsSailorToken()){
					JsonValue tokenJson = new JsonValue();
					tokenJson.Add("id", item.GetSailor().GetIcon());
					tokensJson.Add(tokenJson);
				}
			}
			json.Add("sailorTokens", tokensJson);
		}
		
		//for local rob log		
		RobLogInfo robLogInfo = new RobLogInfo();
		robLogInfo.InitFromLocal(RobManager.GetInstance().GetMyRobPlayerInfo(),  enemyRobPlayerInfo_,  json);
		RobManager.GetInstance().AddRobLogInfo(robLogInfo);

		// stop tip for rob
		if(false == GuideManager.GetInstance().IsWorking() ) {
			// The session page is set only when no guide is running.
			SessionManager.GetInstance().SetPage(SessionManager.Page.Rob);
		}
		
		PlayerInfo.GetInstance().ResetShieldTime();
		
		// Pending socket tasks are cleared before the battle scene is loaded with the enriched
		// JSON.
		SocketManager.GetInstance().ClearAllTasks();
		
		//load scene
		BattleParams battleParams = new BattleParams(BattleSourceType.rob, json);
		BattlePlayerScene robScene = BattlePlayerScene.Create(battleParams);
		HTSceneManager.GetInstance().LoadScene(robScene);

	}
	
	/// <summary>
	/// 1032 and 1033 each show their own tip, and 1040 is handled by OnNetNoPermitRob; any other
	/// code shows nothing.
	/// </summary>
	public virtual void OnRobFail(JsonValue json) {
		
		int statusCode = NetUtility.GetStatusCode(json);

		if(statusCode == 1032) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_in_shield"));
			
		} else if(statusCode == 1033) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_online_enemy"));
			
		} 

		OnNetNoPermitRob(statusCode);
		
	}
	
	public override void OnResume() {
		
		base.OnResume();
		
		StartTab();
	}
	
	/// <summary>
	/// Resetting state_ to start defeats the equality check in SetState. Without it, a tab left in
	/// noCandidate would skip re-applying that layout when RefreshLocalInfo asks for it again.
	/// </summary>
	private void StartTab() {
		
		state_ = RobState.start;
		
		queryBtnAnim_.gameObject.SetActive(true);
		upBtnAnim_.gameObject.SetActive(true);
		
		if(RobManager.GetInstance().IsRequireFetch()) {
			SetState(RobState.fetchNet);
		} else {
		    RefreshLocalInfo();
		}
		
		
	}
	
	public virtual void OnSkill() {
		
		queryBtnAnim_.gameObject.SetActive(false);
		upBtnAnim_.gameObject.SetActive(false);

		SkillController skillController = SkillController.Create();
		// The skill controller is cast to UIMaskComponent so that its mask layer can be kept
		// visible.
		UIMaskComponent maskComponent = (UIMaskComponent)skillController;
		maskComponent.SetIsHideMaskLayer(false);
		
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSkill);
		
	}
	
	public virtual void OnRank() {
		
		queryBtnAnim_.gameObject.SetActive(false);
		upBtnAnim_.gameObject.SetActive(false);

		RobRankListController.Create(robTabPanel_.preRankList);
		
	}
	
	//on show info
	public virtual void OnMoreInfo() {
		
		// When there is no rob log, only a tip is shown; otherwise the defend log list opens with
		// the row prefab from the tab panel.
		if(RobManager.GetInstance().GetRobLogInfoCount() == 0) {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_rob_no_log_info"));
			
		} else {
			
			queryBtnAnim_.gameObject.SetActive(false);
			upBtnAnim_.gameObject.SetActive(false);
						
			RobInfoListController.Create(robTabPanel_.preRobInfoItem, RobLogType.defend);
			
		}		
	}
	
	//on speed up rob
	public virtual void OnSpeedUpRob() {
		
		// Speed-up is offered only in noTime. Its diamond cost is looked up by how many speed-ups
		// the player has already bought.
		if(state_ != RobState.noTime) {
			return;
		}
		
		int diamondCost = GlobalConfigManager.GetSpeedUpOfPillageDiamond(PlayerInfo.GetInstance().GetSpeedUpOfPillageCount());
		
		if(PlayerInfo.GetInstance().IsMoneyEnough(diamondCost)) {
			
			string tipText = LanguageManager.GetInstance().GetText("dialog_rob_speedup_confirm");
			tipText = string.Format(tipText, diamondCost);
			
			UIConfirmController.CreateWithText(OnRequestSpeedupRob, null, tipText);

			queryBtnAnim_.gameObject.SetActive(false);
			upBtnAnim_.gameObject.SetActive(false);
			
		} else {
			
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
		}

		
	}
	
	public virtual void OnRequestSpeedupRob() {
		
		Debug.Log("request spped up");
		
		SocketNetCommand netCommand = new SocketNetCommand((short)GameRequest.RqReduceRecoverTime, OnSpeedupRobSuccess, OnSpeedupRobFail);
		netCommand.AddField("gpId", PlayerInfo.GetInstance().GetUserId());
		SocketManager.GetInstance().Send(netCommand);
		
	}
	
	/// <summary>
	/// The speed-up count is raised after the refresh, so the next OnSpeedUpRob looks up the cost
	/// for the following count.
	/// </summary>
	public virtual void OnSpeedupRobSuccess(JsonValue json) {
		
		NetUtility.ProcessCurrency(json, true);
		
		RobManager.GetInstance().SetAvailableCount(json.Get("availableCount").GetInt());
		RobManager.GetInstance().SetRecoverTime(json.Get("recoverTime").GetLong());

		RefreshLocalInfo();
		
		PlayerInfo.GetInstance().IncSpeedUpOfPillageCount();
		
	}
	
	public virtual void OnSpeedupRobFail(JsonValue json) {
		
		// Every failure shows the not-enough-money tip, whatever the status code.
		WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
	}

	public virtual void OnTokenDetailTip(GameObject detailObject) {
		
		string tipText = "No Detail";
		int fontSize = 10;
		// The token icon id is read from the object name after its last underscore, so a name such
		// as token_12 gives 12.
		int tokenIcon = int.Parse(detailObject.name.Substring(detailObject.name.LastIndexOf("_") + 1));
		
		// If the sailor lookup or the formatting throws, the tip falls back to "No Detail" at font
		// size 10; a success uses size 18.
		try {
			SailorInfo sailorInfo = SailorTokenManager.GetInstance().GetSailorByIcon(tokenIcon);
			tipText = string.Format(LanguageManager.GetInstance().GetText("light_tip_reward_token_detail"), sailorInfo.GetLocalName());
			fontSize = 18;
		} catch(Exception) {
			Debug.Log("[StoryRewardController] fail to show detail " + tokenIcon);
		}
        
		LightTipController.Create(tipText, fontSize, detailObject.transform.position);

		
	}

	public virtual string OnGetGuardStr() {
		
		string guardText;
		// Returns an empty string when no enemy is held or the enemy has no guard.
		if(null != enemyRobPlayerInfo_ && enemyRobPlayerInfo_.IsGuard()) {
		   
		   string guardIntro = LanguageManager.GetInstance().GetText("dialog_rob_show_guard");
		   guardIntro = string.Format(guardIntro, NameIconHelper.GetInstance().GetName(enemyRobPlayerInfo_.GetGuardName(), enemyRobPlayerInfo_.GetGuardNobility(), false), enemyRobPlayerInfo_.GetGuardLevel(), enemyRobPlayerInfo_.GetGuardWinCount());
		   guardText = guardIntro;
		} else {
			guardText = string.Empty;;
		}
		
		return guardText;
	}
		
	/// <summary>
	/// Fills the localized remaining-count template with RobManager's available count.
	/// </summary>
	private string GetRemainCountText() {
		
		
		string remainText = LanguageManager.GetInstance().GetText("rob_remain_count_intro");
		int remainCount = RobManager.GetInstance().GetAvailableCount();
		remainText = string.Format(remainText, remainCount.ToString());

		return remainText;
	}
	
	
}
