/*
 * Represents one story stage on a chapter map. Init reads ids, text keys and reward data from
 * config JSON, enemies are appended afterwards through AddEnemy, and the boss flag is set
 * separately through SetBoss. The prefab getters map the inherited node type to a resource path,
 * choosing boss or normal art, and GetGameObjectId gives the name used to find the story again
 * from its spawned node.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

[Serializable]
public class Story : MapNode
{
    private int chapterId_;
    private int storyId_;
    private bool isBoss_;
    private string name_;
    private string desc_;
    private List<StoryEnemy> enemies_;
    private RewardInfo reward_;
    public Story()
    {
        enemies_ = new List<StoryEnemy>();
    }

    public override void Init(JsonValue jsonData)
    {
        base.Init(jsonData);
        chapterId_ = jsonData.Get("chapterId").GetInt();
        storyId_ = jsonData.Get("storyId").GetInt();
        name_ = jsonData.Get("name").GetString();
        desc_ = jsonData.Get("desc").GetString();
        reward_ = new RewardInfo();
        // Reward fields are read from the same JSON object as the story itself.
        reward_.InitWithConfig(jsonData);
        // Reset to false here, so anything that marks a boss must call SetBoss after Init.
        isBoss_ = false;
    }

    public virtual int GetChapterId()
    {
        return chapterId_;
    }

    public virtual void SetStoryId(int val)
    {
        storyId_ = val;
    }

    public virtual int GetStoryId()
    {
        return storyId_;
    }

    public virtual string GetLocalName()
    {
        // name_ holds a text key and is translated on every call rather than once at load.
        return LanguageManager.GetInstance().GetText(name_);
    }

    public virtual RewardInfo GetRewardInfo()
    {
        return reward_;
    }

    public virtual string GetLocalDesc()
    {
        return LanguageManager.GetInstance().GetText(desc_);
    }

    public virtual int GetRewardCoin()
    {
        return reward_.GetCoin();
    }

    public virtual int GetRewardExp()
    {
        return reward_.GetExp();
    }

    public virtual int GetCostPhysicalPower()
    {
        return reward_.GetCostPp();
    }

    public virtual List<StoryEnemy> GetEnemies()
    {
        return enemies_;
    }

    public virtual void AddEnemy(StoryEnemy enemy)
    {
        enemies_.Add(enemy);
    }

    public virtual StoryEnemy GetLastEnemy()
    {
        StoryEnemy result = null;
        // A story with no enemies yields null, so a caller has to check the result before using
        // it.
        if (enemies_.Count > 0)
        {
            result = enemies_[enemies_.Count - 1];
        }
          
        return result;
    }

    public virtual bool IsBoss()
    {
        return isBoss_;
    }

    public virtual void SetBoss(bool val)
    {
        isBoss_ = val;
    }
    public override string GetPrefab()
    {
        // Boss stories use the boss art set and others use the normal set; both then pick a prefab
        // by fight, lock or cleared type.
        return IsBoss() ? GetBossPrefab() : GetNormalPrefab();
    }
    public virtual string GetNormalPrefab()
    {
        string path = null;
        // Any type other than fight, lock or cleared leaves the path null.
        switch(type_)
        {
            case MapNodeType.fight:
                path = "GUI/Transcript/StoryFightNode";
                break;
            case MapNodeType.@lock:
                path = "GUI/Transcript/StoryLockNode";
                break;
            case MapNodeType.cleared:
                path = "GUI/Transcript/StoryClearedNode";
                break;
        }
        return path;
    }

    public virtual string GetBossPrefab()
    {
        string path = null;
        switch (type_)
        {
            case MapNodeType.fight:
                path = "GUI/Transcript/StoryBossFightNode";
                break;
            case MapNodeType.@lock:
                path = "GUI/Transcript/StoryBossLockNode";
                break;
            case MapNodeType.cleared:
                path = "GUI/Transcript/StoryBossClearedNode";
                break;
        }
        return path;
    }

    public override string GetGameObjectId()
    {
        // Chapter 1 and story 101 give "StoryNode_1_101"; node lookups rely on each chapter and
        // story pair producing a distinct name.
        return "StoryNode_" + chapterId_ + "_" + storyId_;
    }
}
