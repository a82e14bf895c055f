/*
 * Reads a chapter's ID and name key from JSON, on top of MapNode's data, and derives its title
 * key, map sprite name, story-map atlas path and localized name.
 */
using System;

/*
 * 章节
 */
[System.Serializable]
public class Chapter : MapNode
{
	private const int CHAPTER_GROUP_COUNT = 6;
	private const int CHAPTER_INTERVAL = 100;
	private int chapterId_;//章节Id
	private string name_;

	public override void Init(JsonValue jsonData)
	{
		base.Init(jsonData);
		this.SetChapterId(jsonData.Get("chapterId").GetInt());
		this.name_ = jsonData.Get("name").GetString();
	}
	
	public virtual void SetChapterId(int val)
	{
		this.chapterId_ = val;
	}
	
	public virtual int GetChapterId()
	{
		return this.chapterId_;
	}

	public virtual string GetNodeName()
	{
		return "chapter_name_" + (index_ + 1);
	}

	public virtual string GetMapSpriteName()
	{
		return "map_" + chapterId_;
	}

	/// <summary>
	/// Rounds the ID down into groups of 600 that start at 100. For example, 1205 gives 1105/6/100
	/// = 1, then 1*600+100 = 700, so StoryMap700Atlas; 101 gives 100.
	/// </summary>
	public virtual string GetMapAtlasPath()
	{
		//计算出真正的章节组id
		int nakedChapterId = (chapterId_ - CHAPTER_INTERVAL) / CHAPTER_GROUP_COUNT / CHAPTER_INTERVAL;
		nakedChapterId = nakedChapterId * CHAPTER_INTERVAL * CHAPTER_GROUP_COUNT + CHAPTER_INTERVAL;

		return "Atlas/StoryMap" + nakedChapterId + "Atlas";
	}
    public virtual string GetLocalName()
    {
        return LanguageManager.GetInstance().GetText(name_);
    }
}
