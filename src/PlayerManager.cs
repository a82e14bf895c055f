/*
 * Loads the player level, VIP and VIP item tables from JSON configs. From them it derives a
 * player's level, experience bounds, VIP level, VIP purchase limits, coin capacity and skill
 * levels. Experience checks start from one of three public entry points, which record a mode in
 * calExpType_, and run through CalPlayerExpHandler. On a level change the player's data is
 * requested from the server. OnSyncBasicData uses the stored mode to decide whether to report
 * before-and-after stats, and a ship group shift then triggers a cabin reload in OnUpgradeGroups.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PlayerManager : RootManager
{	
	[System.NonSerialized]
	private const string PLAYER_CONFIG_NAME = "GameConfigPlayer";

	[System.NonSerialized]
	private const string VIP_CONFIG_NAME = "GameConfigVip";

	[System.NonSerialized]
	private const string VIP_ITEM_CONFIG_NAME = "GameConfigVipItem";

	[System.NonSerialized]
	private const string JSON_CONFIG_ROOT = "root";

	[System.NonSerialized]
	private static PlayerManager instance_ = null;

	[System.Serializable]
	public enum CalExpType{
		Normal = 1,
		Transcript = 2,
		QuickBattle = 3,
	};

	
	/// <summary>
	/// Player level rows in file order. GetPlayerConfig reads level n at index n-1, so the file
	/// must list levels 1, 2, 3 and so on in order, without gaps.
	/// </summary>
	private List<PlayerConfig> playerConfig_ = new List<PlayerConfig>();

	private int maxLevel_ = 0;

	private Dictionary<int, VipConfig> vipConfig_ = new Dictionary<int, VipConfig>();

	private Dictionary< int, List<VipItemConfig> > vipLevelItems_ = new Dictionary< int, List<VipItemConfig> >();

	private int maxVipLevel_ = 0;

	private PlayerManager.CalExpType calExpType_;

	/// <summary>
	/// Sum of rewardPhysicalPower_ over every level gained in the last CalPlayerExpHandler run.
	/// OnSyncBasicData subtracts it to report the power before those rewards.
	/// </summary>
	private int incEng_ = 0;

	/// <summary>
	/// Created on the first call; every later call returns the same instance.
	/// </summary>
	public static PlayerManager GetInstance()
	{
		if (null == instance_)
		{
			instance_ = new PlayerManager();
		}

		return instance_;
	}

	/// <summary>
	/// Empties the three tables. Init appends to them and vipConfig_.Add throws on a repeated
	/// level, so Clear must run before a second Init.
	/// </summary>
	public virtual void  Clear()
	{
		playerConfig_.Clear();
		vipConfig_.Clear();
		vipLevelItems_.Clear();
	}

	/// <summary>
	/// Only the VIP file name gets the current language suffix. maxLevel_ is the highest level_
	/// seen, not the row count.
	/// </summary>
	public override void  Init()
	{
		JsonValue root = HTUtility.LoadJsonConfig(PLAYER_CONFIG_NAME).Get(JSON_CONFIG_ROOT);
		maxLevel_ = 0;
		for (int i = 0; i < root.GetLength(); ++i) {
			PlayerConfig newItem = new PlayerConfig();
			newItem.Init(root.Get(i));
			playerConfig_.Add(newItem);
			maxLevel_ = Mathf.Max(maxLevel_, newItem.level_);
		}
		
		// vip
		root = HTUtility.LoadJsonConfig(VIP_CONFIG_NAME + (LanguageManager.GetInstance().GetLanguageSuffix())).Get(JSON_CONFIG_ROOT);
		for (int i = 0; i < root.GetLength(); ++i) {
			VipConfig newItem = new VipConfig();
			newItem.Init(root.Get(i));
			vipConfig_.Add(newItem.GetLevel(), newItem);
			maxVipLevel_ = Mathf.Max(maxVipLevel_, newItem.GetLevel());
		}
		
		// vip item
		root = HTUtility.LoadJsonConfig(VIP_ITEM_CONFIG_NAME).Get(JSON_CONFIG_ROOT);
		for (int i = 0; i < root.GetLength(); ++i) {
			VipItemConfig newItem = new VipItemConfig();
			newItem.Init(root.Get(i));
			this.AddVipItem(newItem);
		}
	}
	
	// add vip item to list
	private void AddVipItem( VipItemConfig item ) {
		// The first item of a level creates its list; later items of that level are appended to
		// it.
		List<VipItemConfig> items = null;
		if (vipLevelItems_.TryGetValue(item.GetLevel(), out items))
			items.Add (item);
		else {
			items = new List<VipItemConfig>();
			items.Add(item);
			vipLevelItems_.Add(item.GetLevel(), items);
		}
	}

	/// <summary>
	/// Rewrites the dictionary from GetSkillAvailable. Every id SkillManager lists is reset to 0
	/// and owned ones become 1, then sailor bonuses are added to owned skills only, capped at 10.
	/// Example: an owned skill with a sailor bonus of 4 gives min(1+4, 10) = 5, while an unowned
	/// skill stays 0 whatever its bonus.
	/// </summary>
	public virtual void  CalSkillLevel(PlayerInfo player)
	{

		Dictionary<int, int> skillAvailableDic = PlayerInfo.GetInstance().GetSkillAvailable();
		foreach(int skillId in SkillManager.GetInstance().GetSkillIds())
		{
			skillAvailableDic[skillId] = 0;
		}
		foreach (int skillId in PlayerInfo.GetInstance().GetSkills())
		{
			// Owned ids that SkillManager does not list are skipped, so no new key is added.
			if(skillAvailableDic.ContainsKey(skillId))
				skillAvailableDic[skillId] = 1;
		}

		Dictionary<int, int> sailorSkills = PlayerInfo.GetInstance ().GetCurShip ().GetAllSailorSkills ();
		foreach (KeyValuePair<int, int> item in sailorSkills)
		{
			if(skillAvailableDic.ContainsKey(item.Key))
			{
				int val = skillAvailableDic[item.Key];
				if(val > 0)
				{
					val = Mathf.Min(val + item.Value, 10);
					skillAvailableDic[item.Key] = val;
				}
			}
		}
	}
	
	public virtual void  CalCoinCapacity(PlayerInfo player)
	{
		// Capacity is the global base plus the current ship's capacity, and it replaces the old
		// value rather than adding to it.
		int money = GlobalConfigManager.BaseCoinCapacity;
		money += player.GetCurShip().GetCoinCapacity();
		
		player.SetCoinCapacity(money);
	}
	
	public virtual void  InitVipLevel(PlayerInfo player)
	{
		VipConfig config = null;
		// A VIP level with no config row leaves the player's VIP values untouched.
		if (vipConfig_.TryGetValue(player.GetVipLevel(), out config))
		{
			player.SetVipStartExp(config.GetStartExp());
			player.SetVipEndExp(config.GetEndExp());
			
			// Returns null when no items exist for this level, in which case the loop is skipped.
			List<VipItemConfig> items = GetVipItemConfigs( player.GetVipLevel() );
			foreach ( VipItemConfig item in items ?? new List<VipItemConfig>() ) {
				// Each item sets at most one of four totals, and items of any other kind are
				// ignored. A later item of the same kind overwrites an earlier one.
				if ( item.IsBuyEngCount() )
					player.SetBuyPpTotalTimes(item.GetNum());
				else if ( item.IsMoneyToCoinCount() )
					player.SetBuyCoinTotalTimes(item.GetNum());
				else if ( item.IsBarRefreshCount() )
					player.SetRefreshBarTotalTimes(item.GetNum());
				else if ( item.IsSkillResetCount() )
					player.SetRefreshSkillTotalTimes(item.GetNum());
			}
		}
	}
	
	public virtual int  CalVipLevel(int money)
	{
		// Returns the level of the last config visited whose start exp is at most money, or 0 if
		// none qualifies. With start exps 0, 100 and 500 for levels 0, 1 and 2, visited in that
		// order, money 300 gives 1.
		int lastMatchLevel = 0;
		foreach (VipConfig config in vipConfig_.Values)
		{
			if ( money >= config.GetStartExp() )
				lastMatchLevel = config.GetLevel();
		}
		
		return lastMatchLevel;
	}
	
	public virtual List<VipItemConfig> GetVipItemConfigs( int level )  {
		// Returns the stored list itself, so any change a caller makes changes the table.
		return vipLevelItems_.ContainsKey(level) ? vipLevelItems_[level] : null;
	}

	public virtual PlayerConfig GetPlayerConfig(int key)
	{
		return playerConfig_[key-1];
	}
	
	public virtual void  InitLevel(PlayerInfo player)
	{
		// At or above maxLevel_ only next exp is set, to 0. Otherwise prev and next are the
		// thresholds of this level and the one after. Example: thresholds 0, 100 and 300 for
		// levels 1 to 3 with exp 150 give level 2, prev 100 and next 300.
		player.SetLevel(GetLevelByExp(player.GetExp()));
		if(player.GetLevel()>= maxLevel_)
			player.SetNextExp(0);
		else
		{
			PlayerConfig curConfig = GetPlayerConfig(player.GetLevel());
			player.SetPrevExp(curConfig.needExp_);
			curConfig =  GetPlayerConfig(player.GetLevel() + 1);
			player.SetNextExp(curConfig.needExp_);
		}
	}
	
	public virtual int  GetLevelByExp(int exp)
	{
		int expLevel  = 1;
		// Keeps the level of the last row whose needExp_ the exp reaches; if the exp is below
		// every threshold, the result stays 1.
		foreach (PlayerConfig config in playerConfig_)
		{
			if (exp >= config.needExp_)
				expLevel = config.level_;
		}
		
		return expLevel;
	}
	
	public virtual void  CalPlayerExpForQuickBattle()
	{
		calExpType_ = PlayerManager.CalExpType.QuickBattle;
		this.CalPlayerExpHandler();
	}
	
	public virtual void  CalPlayerExpForTranscript()
	{
		calExpType_ = PlayerManager.CalExpType.Transcript;
		this.CalPlayerExpHandler();
	}
	
	public virtual void  CalPlayerExp()
	{
		calExpType_ = PlayerManager.CalExpType.Normal;
		this.CalPlayerExpHandler();
	}
	
	/// <summary>
	/// Promotes the player one level at a time while exp reaches the next level's threshold,
	/// updating prev and next exp and adding each level's reward to incEng_. Reaching maxLevel_
	/// sets next exp to 0 and stops. Example: level 1, exp 350 and thresholds 100, 300 and 600 for
	/// levels 2 to 4 give two passes, ending at level 3 with prev 300 and next 600.
	/// </summary>
	private  void  CalPlayerExpHandler()
	{
		int exp = PlayerInfo.GetInstance().GetExp();
		int level = PlayerInfo.GetInstance().GetLevel();
		int oldLevel = level;
		if (level >= maxLevel_)
		{
			PlayerInfo.GetInstance().SetNextExp(0);
		}
		else
		{
			// Reset only when a level can be gained; at max level, incEng_ keeps its last value.
			this.incEng_ = 0;
			PlayerConfig curConfig  = this.GetPlayerConfig(level +1);
			while (exp >= curConfig.needExp_)
			{
				++level;
				this.incEng_ += curConfig.rewardPhysicalPower_;
				PlayerInfo.GetInstance().SetLevel(curConfig.level_);
				if(level >= maxLevel_)
				{
					PlayerInfo.GetInstance().SetNextExp(0);
					break;
				}
				else
				{
					PlayerInfo.GetInstance().SetPrevExp(curConfig.needExp_);
					curConfig = this.GetPlayerConfig(level + 1);
					PlayerInfo.GetInstance().SetNextExp(curConfig.needExp_);
				}
			}
			// Level tasks and the server sync run only when at least one level was gained.
			if(PlayerInfo.GetInstance().GetLevel() != oldLevel)
			{
				this.CalPlayerExpCallback();
			}
		}
	}
	
	/// <summary>
	/// Runs level tasks, then sends a non-blocking ON_LOGIN request. Its reply goes to
	/// OnSyncBasicData, which reads the mode stored when the check began.
	/// </summary>
	private  void  CalPlayerExpCallback()
	{
		TaskManager.GetInstance().ProcessLevelTask();
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_LOGIN, OnSyncBasicData);
		
		cmd.SetIsBlock(false);
		SocketManager.GetInstance().Send(cmd);
	}

	private void OnSyncBasicData(JsonValue json)
	{
		// For transcript and quick battle, ship stats and power are captured before the reload and
		// again after it, and both sets go into one message of type 10000.
		if(this.calExpType_ == PlayerManager.CalExpType.Transcript || this.calExpType_ == PlayerManager.CalExpType.QuickBattle)
		{
			JsonValue root = JsonValue.Object();
			root.Add("type", 10000);
			root.Add("hp1", PlayerInfo.GetInstance().GetCurShip().GetHp());
			root.Add("attack1",PlayerInfo.GetInstance().GetCurShip().GetAttack());
			root.Add("armor1" , PlayerInfo.GetInstance().GetCurShip().GetArmor());
			root.Add("motion1" , PlayerInfo.GetInstance().GetCurShip().GetMotion());
			// Current power minus the rewards of the levels just gained.
			root.Add("pp1" , PlayerInfo.GetInstance().GetPhysicalPower() - this.incEng_);
			// Skill ids are copied before LoadBasic, so the loop below compares against the old
			// set. Only the first new skill found is reported.
			List<int> skills = new List<int>(PlayerInfo.GetInstance().GetSkills());
			PlayerInfo.GetInstance().LoadBasic(json);
			PlayerInfo.GetInstance().LoadedPostInit();
			PlayerInfo.GetInstance().GetCurShip().RefreshBattleProps();
			root.Add("hp2",PlayerInfo.GetInstance().GetCurShip().GetHp());
			root.Add("attack2" , PlayerInfo.GetInstance().GetCurShip().GetAttack());
			root.Add("armor2" , PlayerInfo.GetInstance().GetCurShip().GetArmor());
			root.Add("motion2" , PlayerInfo.GetInstance().GetCurShip().GetMotion());
			root.Add("pp2" , PlayerInfo.GetInstance().GetPhysicalPower());
			foreach(int skillId in PlayerInfo.GetInstance().GetSkills())
			{
				if(!skills.Contains(skillId))
				{
					root.Add("newSkill", skillId);
					break;
				}
			}

			root.Add ("isOpenCabinGroup", PlayerInfo.GetInstance ().GetCurShip ().CheckShiftShip ());
			MessageManager.GetInstance().AddMsg(root);
		}
		else
		{
			PlayerInfo.GetInstance().LoadBasic(json);
			PlayerInfo.GetInstance().LoadedPostInit();
			PlayerInfo.GetInstance().GetCurShip().RefreshBattleProps();
		}
		
		// Runs in every mode, after the player data has been reloaded.
		this.CheckShiftShip();	
	}

	private void CheckShiftShip()
	{
		// When the ship reports a shift, the next group is activated locally before cabins are
		// requested. The reply goes to OnUpgradeGroups.
		if(PlayerInfo.GetInstance().GetCurShip().CheckShiftShip())
		{
			PlayerInfo.GetInstance().GetCurShip().ActiveNextGroup();

			SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_LOADCABINS, OnUpgradeGroups);			
			cmd.SetIsBlock(false);
			SocketManager.GetInstance().Send(cmd);
		}
	}

	public virtual void  OnUpgradeGroups(JsonValue json)
	{
		// Cabins are cleared before loading, so the reply replaces them rather than adding to
		// them.
		PlayerInfo.GetInstance().GetCurShip ().ClearCabin ();
		PlayerInfo.GetInstance ().GetCurShip ().LoadCabins (json.Get("cabins"));

		// execute post operation
		PlayerInfo.GetInstance().PostLoad ();

		// In transcript mode the cabin and sailor models are not rebuilt. Other modes release the
		// old models before creating new ones.
		if (PlayerManager.CalExpType.Transcript == this.calExpType_)
			return;

		CabinManager.GetInstance().ReleaseModel();
		SailorManager.GetInstance().ReleaseModel();

		CabinManager.GetInstance().CreateModel();
		SailorManager.GetInstance().CreateModel();
	}

	public virtual int GetMaxLevel()
	{
		return maxLevel_;
	}
	
	public virtual int GetMaxVipLevel()
	{
		return maxVipLevel_;
	}
}
