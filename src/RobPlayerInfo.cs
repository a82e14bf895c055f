/*
 * Holds a plunder player's rank, plunder coin, nobility and combat stats, filled in one of two
 * ways. InitMyself reads rank and coin from the server JSON and takes everything else from
 * PlayerInfo and the current ship. InitFromLog reads every field from a log entry's JSON. Save
 * writes the same keys that InitFromLog reads.
 */
using UnityEngine;
using System;

[Serializable]
public class RobPlayerInfo :AbilityInfo
{
	protected string 	userId_;
	protected int  	nobility_;
	protected int		rank_;
	protected int  	robCoin_;
	
	
	
	public RobPlayerInfo() : base()
	{
		
	}
	
	/// <summary>
	/// Both init paths read rank and coin from the JSON first; only the source of the other fields
	/// differs.
	/// </summary>
	public virtual void InitMyself(JsonValue json)
	{
		InitBasic(json);
		
		RefreshMySelf();
	}
	
	protected virtual void InitBasic(JsonValue json)
	{
		//这两个字段必须从服务器读入。
		rank_ = json.Get("rank").GetInt();
		robCoin_ = json.Get("pillageCoin").GetInt();
	}
	
	public virtual void RefreshMySelf()
	{
		userId_ = PlayerInfo.GetInstance().GetUserId();
		name_ = PlayerInfo.GetInstance().GetUserName();
		icon_ = PlayerInfo.GetInstance().GetIcon();
		level_ = PlayerInfo.GetInstance().GetLevel();
		nobility_ = PlayerInfo.GetInstance().GetNobilityLevel();
	
		// The current ship is dereferenced without a check, so it must exist before this is
		// called. Hit, dodge, critical and tenacity are set only on this path.
		ShipInfo shipInfo = PlayerInfo.GetInstance().GetCurShip();
		attack_ = shipInfo.GetAttack();
		hp_ = shipInfo.GetHp();
		armor_ = shipInfo.GetArmor();
		motion_ = shipInfo.GetMotion();
		hit_ = shipInfo.GetHit();
		dodge_ = shipInfo.GetDodge();
		critical_ = shipInfo.GetCri();
		tenacity_ = shipInfo.GetACri();
	}
	
	public virtual void InitFromLog(JsonValue json)
	{
		InitBasic(json);
		
		// Reads only attack, armor, hp and motion among the stats, which matches what Save writes;
		// hit, dodge, critical and tenacity are not loaded from a log.
		userId_ = json.Get("gpId").GetString();
		name_ = json.Get("name").GetString();
		icon_ = json.Get("icon").GetInt();
		level_ = json.Get("level").GetInt();
		
		attack_ = json.Get("attack").GetInt();
		armor_ = json.Get("armor").GetInt();
		hp_ = json.Get("hp").GetInt();
		motion_ = json.Get("motion").GetInt();
		nobility_ = json.Get("nobility").GetInt();
	}
	
	public override JsonValue Save()
	{
		JsonValue json = new JsonValue();
		json.Add("gpId", userId_);
		json.Add("name", name_);
		json.Add("icon", icon_);
		json.Add("level", level_);
		json.Add("rank", rank_);
		json.Add("pillageCoin", robCoin_);		
		json.Add("attack", attack_);
		json.Add("armor", armor_);
		json.Add("hp", hp_);		
		json.Add("motion", motion_);
		json.Add("nobility", nobility_);
		
		return json;
	}
	
	#region GET SET	
	
	public override string GetUserId()
	{
		return this.userId_;
	}	
	public virtual string GetUserName()
	{
		return this.name_;
	}
	
	public virtual int GetNobility()
	{
		return this.nobility_;
	}
	
	/// <summary>
	/// The star value shown by shared ability views is the nobility level.
	/// </summary>
	public override int GetStar()
	{
		return this.nobility_;
	}
	
	public virtual void SetNobility(int nobility)
	{
		this.nobility_ = nobility;
	}
	
	public override int GetIcon()
	{
		return icon_;
	}
	
	public override int GetLevel()
	{
		return level_;
	}
	
	public virtual int GetRank()
	{
		return this.rank_;
	}
	
	public virtual int GetRobCoin()
	{
		return this.robCoin_;
	}

	/// <summary>
	/// Adds a signed amount with no bounds check, so a negative value lowers the coin count.
	/// </summary>
	public virtual void AddRobCoin(int AddCoin)
	{
		this.robCoin_ += AddCoin;
	}

	public override AbilityInfoType GetInfoType()
	{
		return AbilityInfoType.robPlayer;
	}
	
	#endregion
}
