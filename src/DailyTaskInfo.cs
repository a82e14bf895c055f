/*
 * Holds one daily task definition read from a config JSON record: id, type, target value, title
 * and content keys, and a RewardInfo built from the same record. Title and content are stored as
 * language keys and translated through LanguageManager on each call.
 */
using UnityEngine;

public class DailyTaskInfo
{
	private int id_;
	private int type_;
	private int targetValue_;
	private string title_;
	private string content_;
	private RewardInfo reward_;
	
	public virtual void Init(JsonValue jsonData)
	{
		id_ = jsonData.Get("taskId").GetInt();
		type_ = jsonData.Get("type").GetInt();
		targetValue_ = jsonData.Get("targetValue").GetInt();
		title_ = jsonData.Get("taskTarget").GetString();
		content_ = jsonData.Get("taskContent").GetString();
		reward_ = new RewardInfo();
		reward_.Init(jsonData);
	}
	
	public virtual int GetID() { return id_; }
	public virtual int GetTargetValue() { return targetValue_; }
	public virtual string GetTitle() { return LanguageManager.GetInstance().GetText(title_); }
	public virtual string GetContent() { return LanguageManager.GetInstance().GetText(content_); }
	public virtual RewardInfo GetReward() { return reward_; }
}
