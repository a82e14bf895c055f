/// <summary>
/// Holds one VIP level's number and its start and end experience, read from the level, start and
/// end JSON fields by Init.
/// </summary>
[System.Serializable]
public class VipConfig
{
	private int level_;
	private int startExp_;
	private int endExp_;
	
	public virtual void Init(JsonValue jsonData)
	{
		level_ = jsonData.Get("level").GetInt();
		startExp_ = jsonData.Get("start").GetInt();
		endExp_ = jsonData.Get("end").GetInt();
	}
	
	public virtual int GetLevel()
	{
		return level_;
	}
	
	public virtual int GetStartExp()
	{
		return startExp_;
	}
	
	public virtual int GetEndExp()
	{
		return endExp_;
	}
}
