/*
 * Keeps the fishing mode's per-scene state in one lazily created instance. It holds four slots
 * each for scene configs, current rankings, last week's rankings and a running flag, and scene id
 * N lives at index N-1. Init fills the configs from the local config file. Refresh replaces both
 * ranking arrays from a server reply and stamps the time that IsRequireRefresh compares against.
 * CheckFinishCommit scans each scene's local game log, marks scenes with a saved game as running
 * and sends finished games to the server; OnFinishCommit clears the flag when the reply arrives.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class FishRankManager : RootManager{
	[NonSerialized]
	private static FishRankManager instance_;

	[NonSerialized]
	private static string INFO_KEY = "infos";
	[NonSerialized]
	private static string REWARDS_KEY = "rewards";
	[NonSerialized]
	private const string FISH_SCENE_CONFIG_PATH = "GameConfigFishScene";
	private FishRankData[] rankInfos_;
	private FishLastWeekRank[] lastRankInfos_;
	private bool[] fishSceneRunnings_;
	/// <summary>
	/// Server time of the last Refresh. Zero makes the elapsed time equal the whole current time,
	/// which is how Clear and RequireRefreshTime force a new fetch.
	/// </summary>
	private long lastRefreshTime_;
	private FishSceneConfig[] fishSceneConfigs_;

	public FishRankManager(){
		rankInfos_ = new FishRankData[4];
		lastRankInfos_ = new FishLastWeekRank[4];
		fishSceneRunnings_ = new bool[4];
		fishSceneConfigs_ = new FishSceneConfig[4];
	}
	public static FishRankManager GetInstance () {
		if (instance_==null) instance_ = new FishRankManager();
		return instance_;
	}
	public virtual void Clear () {
		rankInfos_ = new FishRankData[4];
		lastRankInfos_ = new FishLastWeekRank[4];
		lastRefreshTime_ =0;
		fishSceneConfigs_ = new FishSceneConfig[4];
	}
	public virtual void RequireRefreshTime () {
		lastRefreshTime_ = 0;
	}


	public override void Init () {
		Clear();

		JsonValue json = HTUtility.LoadJsonConfig(FISH_SCENE_CONFIG_PATH).Get("root");

		// The config root must hold at least four entries with ids 1 to 4. Entries are placed by
		// id, not by order, so a repeated id overwrites a slot and leaves another slot null.
		for (int i=0; i<4; ++i){
			JsonValue j = json.Get(i);
			FishSceneConfig p = new FishSceneConfig();
			p.Init(j);
			int sceneId = p.id_;
			int sceneIdx = GetSceneIndexById(sceneId);
			fishSceneConfigs_[sceneIdx] = p;
		}
	}
	public virtual void CheckFinishCommit(){
		for (int i=0; i<4; ++i){
			int sceneId = GetSceneIdByIndex(i);
			// Reset first so that a scene with no log, an empty log or a log for another scene
			// ends up not running.
			fishSceneRunnings_[i] = false;
			string logPath = GlobalConfig.GetFishLogPath(PlayerInfo.GetInstance().GetUserId(), sceneId);
			JsonValue json = HTUtility.ReadJsonFromFile(logPath);
			if(json==null || json.IsNull() || json.Get("root")==null || json.Get("root").IsNull()){
				continue;
			}
			FishInfo fishInfo = new FishInfo();
			fishInfo.Load(json.Get("root"));
			if(fishInfo.GetSceneId()!=sceneId){
				continue;
			}
			// A saved but unfinished game still counts as running. A finished game stays running
			// until OnFinishCommit handles the server reply, which must carry its sceneId.
			fishSceneRunnings_[i] = true;
			bool isFinish = fishInfo.IsFinish();
			if(isFinish){
				FishCommitHelper fch = new FishCommitHelper(fishInfo, PlayerInfo.GetInstance().GetUserId());
				fch.SetFinishCallback(CallableAdapter.Create<JsonValue>(OnFinishCommit));
				fch.Send();
			}
		}
	}
	private void OnFinishCommit(JsonValue json){
		NetUtility.ProcessCurrency(json, true);
		int sceneIdx = GetSceneIndexById(json.Get("sceneId").GetInt());
		fishSceneRunnings_[sceneIdx] = false;
	}
	public virtual void Refresh(JsonValue json){
		// Both arrays are rebuilt, so scenes missing from the reply become null, and arrays
		// returned earlier by the getters keep the old data.
		rankInfos_ = new FishRankData[4];
		lastRankInfos_ = new FishLastWeekRank[4];

		JsonValue infos = json.Get(INFO_KEY);
		for (int i=0; i<infos.GetLength(); ++i){
			JsonValue j = infos.Get(i);
			FishRankData info = new FishRankData();
			info.Init(j);
			rankInfos_[GetSceneIndexById(info.sceneId_)] = info;
		}

		JsonValue rewards = json.Get(REWARDS_KEY);
		for (int i=0; i<rewards.GetLength(); ++i){
			JsonValue j = rewards.Get(i);
			FishLastWeekRank reward = new FishLastWeekRank();
			reward.Init(j);
			lastRankInfos_[GetSceneIndexById(reward.sceneId_)] = reward;
		}

		lastRefreshTime_ = GameManager.GetInstance().GetCurrentTime();
	}
	public virtual JsonValue GetContinueJson(int sceneId){
		string logPath = GlobalConfig.GetFishLogPath(PlayerInfo.GetInstance().GetUserId(), sceneId);
		JsonValue json = HTUtility.ReadJsonFromFile(logPath);
		if(json==null || json.IsNull() || json.Get("root")==null || json.Get("root").IsNull()){
			return null;
		}
		if(json.Get("root").Get("sceneId").GetInt()!=sceneId){
			return null;
		}
		return json.Get("root");
	}
	public virtual bool GetIsRunning(int sceneId){
		int sceneIdx = GetSceneIndexById(sceneId);
		return fishSceneRunnings_[sceneIdx];
	}
	public virtual bool IsRequireRefresh(){
		return GameManager.GetInstance().GetCurrentTime() - lastRefreshTime_ > GlobalConfigManager.FishRefreshMaxTime;
	}

	public virtual FishLastWeekRank[] GetLastWeekRanks(){ return lastRankInfos_; }
	public virtual FishRankData[] GetRankInfos(){ return rankInfos_; }
	public virtual FishRankData GetRankInfo(int sceneId){
		int idx = GetSceneIndexById(sceneId);
		return rankInfos_[idx];
	}
	public virtual FishLastWeekRank GetLastWeekRank(int sceneId){
		int idx = GetSceneIndexById(sceneId);
		return lastRankInfos_[idx];
	}
	public virtual FishSceneConfig[] GetFishSceneConfigs(){ return fishSceneConfigs_; }

	/// <summary>
	/// Scene ids are 1-based: id 3 maps to index 2. Ids outside 1 to 4 make every lookup by id
	/// throw.
	/// </summary>
	private int GetSceneIndexById(int id){
		return id - 1;
	}
	private int GetSceneIdByIndex(int index){
		return index + 1;
	}
}
