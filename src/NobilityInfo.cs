/*
 * One nobility rank loaded from a JSON config entry: its level, repute cost, daily coin and pp
 * rewards, and a text key for its name.
 */
using System;

[Serializable()]
public class NobilityInfo
{
	private int 			level_;
	private int 			costRepute_;
	private int 			dailyCoin_;			//日贡献金币
	private int 			dailyPp_;			//日贡献pp点
	private string			nameIndex_;
	
	public NobilityInfo()
	{
	}

	/// <summary>
	/// Fills all five fields from one config object; before Init the numbers are 0 and the key is
	/// null.
	/// </summary>
	public virtual void Init(JsonValue jsonData)
	{
		level_		 		= jsonData.Get("level").GetInt();
		costRepute_	 		= jsonData.Get("costRepute").GetInt();
		dailyCoin_	 		= jsonData.Get("dailyCoin").GetInt();
		dailyPp_	 		= jsonData.Get("dailyPp").GetInt();
		nameIndex_	 		= jsonData.Get("nameIndex").GetString();
	}

	public virtual int		GetLevel()
	{
		return this.level_;
	}

	public virtual int 		GetCostRepute()
	{
		return this.costRepute_;
	}
	
	public virtual int 		GetDailyCoin()
	{
		return this.dailyCoin_;
	}
	
	public virtual int 		GetDailyPp()
	{
		return this.dailyPp_;
	}

	/// <summary>
	/// The name is looked up on every call, so it follows the current language.
	/// </summary>
	public virtual string 	GetLocalName()
	{
		return LanguageManager.GetInstance().GetText(this.nameIndex_);
	}
}
