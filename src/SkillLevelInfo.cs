/// <summary>
/// One row of the skill level config. Init reads id, level and a data string, which SkillInfo.Init
/// later parses as JSON into its property map.
/// </summary>
public class SkillLevelInfo
{
	private int id_;
	private int level_;
	private string data_;
	
	public virtual void Init(JsonValue jsonData)
	{
		id_ = jsonData.Get("id").GetInt();
		
		level_ = jsonData.Get("level").GetInt();
		
		data_ = jsonData.Get("data").GetString();
	}
	
	
	public virtual int GetID()
	{
		return id_;
	}
	
	public virtual void SetID(int val)
	{
		id_ = val;
	}
	
	public virtual int GetLevel()
	{
		return level_;
	}
	
	public virtual void SetLevel(int val)
	{
		level_ = val;
	}
	
	public virtual string GetData()
	{
		return data_;
	}
	
	public virtual void SetData(string val)
	{
		data_ = val;
	}
}
