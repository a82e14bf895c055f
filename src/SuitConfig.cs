/*
 * Holds one suit's config. Besides the base fields, it keeps the suit's battle property bonuses
 * and the extra bonuses granted when a sailor with the matching icon id is aboard, both read from
 * JSON strings nested in the config entry.
 */
using System.Collections.Generic;

public class SuitConfig : RequireConfig
{
	public SuitConfig()
	{
		bonus_ = new Dictionary<string, BattlePropInfo>();
		sailorBonus_ = new Dictionary<string, BattlePropInfo>();
	}

	public Dictionary<string, BattlePropInfo> bonus_;

	public int sailorIcon_;

	public Dictionary<string, BattlePropInfo> sailorBonus_;

	public override void Init(JsonValue json)
	{
		base.Init(json);

		JsonValue addRateJson = JsonUtility.ToObjectFromJS(json.Get("addRate").GetString());
		InitAddRate(addRateJson, bonus_);

		sailorIcon_ = json.Get("sailorId").GetInt();
		JsonValue sailorAddRateJson = JsonUtility.ToObjectFromJS(json.Get("sailorAddRate").GetString());
		InitAddRate(sailorAddRateJson, sailorBonus_);
	}

	private void InitAddRate(JsonValue addRateJson, Dictionary<string, BattlePropInfo> bonus)
	{
		// The loop starts at index 1, so BattleProps[0] never gets a bonus. Only nonzero rates are
		// stored, and a repeated name would make Add throw.
		for (int i = 1; i < GlobalConfig.BattleProps.Length; i++)
		{
			string name = GlobalConfig.BattleProps[i];
			int rate = addRateJson.Get(name).GetInt();
			if (rate != 0)
			{
				BattlePropInfo info = new BattlePropInfo();
				info.Init(name, rate);
				bonus.Add(name, info);
			}
		}
	}

	/// <summary>
	/// Properties absent from the map, including those with zero rates, yield 0.
	/// </summary>
	public virtual int GetBonusAddRate(string name)
	{
		int result;
		if (bonus_.ContainsKey(name))
		{
			BattlePropInfo rateInfo = bonus_[name];
			result = rateInfo.GetValue();
		}
		else
		{
			result = 0;
		}
		return result;
	}

	public virtual int GetSailorBonusAddRate(string name)
	{
		int result;
		if (sailorBonus_.ContainsKey(name))
		{
			BattlePropInfo rateInfo = sailorBonus_[name];
			result = rateInfo.GetValue();
		}
		else
		{
			result = 0;
		}
		return result;
	}
}
