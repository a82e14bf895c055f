/*
 * Drives the fishing lobby list. Start creates one item per scene config, keyed by scene id.
 * NextFrame then either requests rankings or draws the cached ones, and Update keeps requesting
 * whenever the rank data goes stale. isLockNet_ blocks further requests and start taps while a
 * request or scene change is in progress. Tapping an item either resumes a saved game from the
 * local log, or checks coins and paid plays and asks the server to start, loading the scene half a
 * second after the reply.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

[Serializable]
public class FishUIPanelController : UIRootComponent{
	public UILabel titleLabel_;
	public UILabel closeLabel_;
	public UILabel settlementLabel_;
	public UIGrid container_;
	public GameObject preFishSceneItem_;

	private Dictionary<int, FishSceneItemController> sceneMap_;
	private FishSceneItemController curSceneItemController_;
	private bool isLockNet_;

	public FishUIPanelController (){
		sceneMap_ = new Dictionary<int, FishSceneItemController>();
		// Starts locked, so no tap or Update poll acts before NextFrame decides whether rankings
		// must be fetched.
		isLockNet_ = true;
	}
	public static FishUIPanelController Create () {
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load("Fish/GUI/FishPanel"));
		return obj.GetComponent<FishUIPanelController>();
	}

	public override void Start () {
		base.Start();
		closeLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");
		titleLabel_.text = LanguageManager.GetInstance().GetText("dialog_fish_title");
		settlementLabel_.text = LanguageManager.GetInstance().GetText("dialog_fish_refresh_time");

		// Runs before the items are created, so RefreshRank reads current running flags and
		// finished games are sent first.
		FishRankManager.GetInstance().CheckFinishCommit();

		FishSceneConfig[] confs = FishRankManager.GetInstance().GetFishSceneConfigs();
		for (int i=0; i<confs.Length; ++i){
			FishSceneConfig p = confs[i];
			FishSceneItemController itemController = FishSceneItemController.Create(preFishSceneItem_, confs[i], CallableAdapter.Create<ListItemController>(OnRequestFish), container_.gameObject);
			sceneMap_[p.id_] = itemController;
		}
	}
	public override void NextFrame () {
		if(FishRankManager.GetInstance().IsRequireRefresh()){
			SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FISH_RANK, ResponseRanks, ResponseRanksFail);
			SocketManager.GetInstance().Send (cmd);
			isLockNet_ = true;
		}else{
			isLockNet_ = false;
			RefreshContent();
		}
	}
	public virtual void ResponseRanks (JsonValue json) {
		if(isClosed_){
			return;
		}
		isLockNet_ = false;
		FishRankManager.GetInstance().Refresh(json);
		RefreshContent();
	}
	public virtual void ResponseRanksFail (JsonValue json) {
		if(isClosed_){
			return;
		}
		int statusCode = NetUtility.GetStatusCode(json);
		if(statusCode>0){
			// Only a positive status code unlocks. Otherwise the panel stays locked and sends no
			// further request.
			isLockNet_ = false;
		}
	}
	public virtual void Update () {
		if(isLockNet_){
			return;
		}
		if(FishRankManager.GetInstance().IsRequireRefresh()){
			// This request has no failure callback, so a failed poll leaves the panel locked.
			SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FISH_RANK, ResponseRanks);
			SocketManager.GetInstance().Send (cmd);
			isLockNet_ = true;
		}
	}
	private void RefreshContent(){
		FishRankData[] rankInfos = FishRankManager.GetInstance().GetRankInfos();
		FishLastWeekRank[] lastWeekRanks = FishRankManager.GetInstance().GetLastWeekRanks();
		FishSceneConfig[] confs = FishRankManager.GetInstance().GetFishSceneConfigs();
		for(int i=0; i<confs.Length; ++i){
			FishSceneConfig sceneConfig = confs[i];
			// Uses the same id-minus-one indexing as FishRankManager. A scene absent from the last
			// rank reply gives a null entry here.
			FishRankData rankData = rankInfos[sceneConfig.id_-1];
			FishLastWeekRank lastWeekRank = lastWeekRanks[sceneConfig.id_-1];
			sceneMap_[sceneConfig.id_].RefreshRank(rankData, lastWeekRank);
		}
	}
	public virtual void OnRequestFish (ListItemController itemController) {
		if(isLockNet_){
			return;
		}

		if(HTSceneManager.GetInstance().IsLoadingScene()){
			return ;
		}
		curSceneItemController_ = (FishSceneItemController)itemController;
		JsonValue fishInfo = FishRankManager.GetInstance().GetContinueJson(curSceneItemController_.GetSceneId());
		if(fishInfo!=null){
			// Resetting the refresh time makes the next IsRequireRefresh check report stale data,
			// so rankings are fetched again.
			FishRankManager.GetInstance().RequireRefreshTime();
			if(!GuideManager.GetInstance().IsWorking()){
				SessionManager.GetInstance().SetPage(SessionManager.Page.Fish);
			}
			// Closing and locking before the load makes late rank replies and further taps get
			// ignored.
			isClosed_ = true;
			isLockNet_ = true;
			FishScene fishScene = FishScene.CreateContinue (curSceneItemController_.GetSceneId(), fishInfo);
			HTSceneManager.GetInstance().LoadScene(fishScene);
			SocketManager.GetInstance().ClearAllTasks();
			return;
		}
		Debug.Log("start game ");
		FishSceneConfig p = curSceneItemController_.GetSceneConfig();
		int consumeCoin = p.costCoin_;
		bool isCoinEnough = PlayerInfo.GetInstance().IsCoinEnough(consumeCoin);
		if(!isCoinEnough){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
			return;
		}
		FishRankData pp = FishRankManager.GetInstance().GetRankInfo(p.id_);
		int availableCount = pp.availableCount_;

		// With no free plays left, the start also costs money priced by how many plays were
		// already bought, so both coin and money must suffice.
		if(availableCount <= 0){
			int consumeMoney = p.GetCountCostMoney(pp.buyCount_);
			bool isMoneyEnough = PlayerInfo.GetInstance().IsMoneyEnough(consumeMoney);
			if(!isMoneyEnough){
				WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
				return;
			}
		}
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_FISH_START, OnStartFish);
		cmd.AddField ("sceneId", curSceneItemController_.GetSceneId());
		SocketManager.GetInstance().Send(cmd);
	}
	public virtual void OnStartFish (JsonValue json) {
		NetUtility.ProcessCurrency(json, true);
		FishRankManager.GetInstance().RequireRefreshTime();
		if(!GuideManager.GetInstance().IsWorking()){
			SessionManager.GetInstance().SetPage(SessionManager.Page.Fish);
		}
		PlayerInfo.GetInstance().SetAvailableFishTimes(json.Get("availableFishTimes").GetInt());

		FishScene fishScene = FishScene.Create (curSceneItemController_.GetSceneId(), json);
		StartCoroutine(DelayStartGame(fishScene));
	}
	/// <summary>
	/// Locks and closes first, so nothing else starts during the half-second wait before the scene
	/// loads.
	/// </summary>
	private IEnumerator DelayStartGame(FishScene fishScene){
		isLockNet_ =true;
		isClosed_ = true;
		yield return new WaitForSeconds(0.5f);
		HTSceneManager.GetInstance().LoadScene(fishScene);
		SocketManager.GetInstance().ClearAllTasks();
	}
	public virtual void OnClose () {
		End();
	}	
}
