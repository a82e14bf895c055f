/*
 * An enemy in a story, read from JSON on top of AbilityInfo, with a display star, a localized name
 * and an order field that CompareTo uses to sort enemies ascending.
 */
using System;
using UnityEngine;

[Serializable]
public class StoryEnemy : AbilityInfo, IComparable
{
    private int enemyId_;
    private int storyId_;
    
    private int star_;
    private int order_;

    public override void Init(JsonValue enemyJson)
    {
        base.Init(enemyJson);
        enemyId_ = enemyJson.Get("enemyId").GetInt();
        // When "storyId" is null, the "chapterId" value is stored in storyId_ instead.
        if (!enemyJson.Get("storyId").IsNull())
        {
            storyId_ = enemyJson.Get("storyId").GetInt();
        }
        else
        {
            storyId_ = enemyJson.Get("chapterId").GetInt();
        }
        
        star_ = enemyJson.Get("star").GetInt();
        order_ = enemyJson.Get("order").GetInt();
    }

    public virtual int GetStoryId()
    {
        return storyId_;

    }
    public virtual int GetEnemyId()
    {
        return enemyId_;
    }
    public virtual string GetIconImage()
    {
        return GlobalConfig.GetSailorIconNameById(icon_);
        
    }
    public virtual string GetLocalName()
    {
        // Only the part before the first '#' is the text key: "boss_name#2" looks up "boss_name",
        // and a name without '#' is used whole.
        string[] names = name_.Split('#');
        return LanguageManager.GetInstance().GetText(names[0]);
    }
    public override int GetStar()
    {
        // A star of 0 or below shows as 1, so star prefab paths built from it always have a count
        // of at least 1.
        return star_ > 0 ? star_ : 1;
    }
    public virtual int GetOrder()
    {
        return order_;
    }

    public override AbilityInfoType GetInfoType()
    {
        return AbilityInfoType.storyEnemy;
    }

    public virtual int CompareTo(object other)
    {
        int compareResult = 0;
        StoryEnemy enemy = other as StoryEnemy;
        // A null or non-StoryEnemy argument compares as equal and returns 0.
        if (null != enemy)
        {
            if (GetOrder() < enemy.GetOrder())
            {
                compareResult = -1;
            }
            else if (GetOrder() == enemy.GetOrder())
            {
                compareResult = 0;
            }
            else
            {
                compareResult = 1;
            }
        }
        return compareResult;
    }
}
