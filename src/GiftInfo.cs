/*
 * Holds one gift parsed from a JSON object: its title, description, id, type and a RewardInfo
 * built from that same object. The currency getters forward to that reward.
 */
using System;

[Serializable]
public class GiftInfo
{
	[Serializable]
	public enum GiftType
	{
		None = 0,
		Bag = 1,
		Eng = 2
	}

	private string title_;
	private string desc_;
	
	private long id_;
	private RewardInfo reward_;
	
	private GiftType giftType_;

	public GiftInfo ()
	{
		
	}
	
	public virtual void Init(JsonValue jsonData)
	{
		title_ = jsonData.Get("title").GetString();
		desc_ = jsonData.Get("desc").GetString();
		id_ = jsonData.Get("giftId").GetLong();
		
		reward_ = new RewardInfo();
		reward_.Init(jsonData);

		// The integer is cast without a range check. Only 2 makes IsEng true and only 1 makes
		// IsBag true, so 0 or any other number counts as neither.
		giftType_ = (GiftType)jsonData.Get("type").GetInt();
	}
	
	public virtual string GetTitle()
	{
		return title_;
	}
	
	public virtual string GetDesc()
	{
		return desc_;
	}
	
	public virtual long GetID()
	{
		return id_;
	}
	
	public virtual int GetCoin()
	{
		return reward_.GetCoin();
	}
	
	public virtual int GetMoney()
	{
		return reward_.GetMoney();
	}
	
	public virtual int GetRepute()
	{
		return reward_.GetRepute();
	}
	
	public virtual int GetPhysicalPower()
	{
		return reward_.GetPhysicalPower();
	}
	
	public virtual RewardInfo GetReward()
	{
		return reward_;
	}
	
	public virtual bool IsEng()
	{
		return giftType_ == GiftType.Eng;
	}
	
	public virtual bool IsBag()
	{
		return giftType_ == GiftType.Bag;
	}
}
