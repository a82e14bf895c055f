/*
 * Holds one team bonus: an id, an add rate, a name and the member ids it needs. Init can run again
 * on the same object, because it clears the member list first.
 */
using System;
using System.Collections.Generic;

// 侍从组队加成配置
[Serializable]
public class SailorPatnerConfig
{
    public int id_;
    public List<int> members_; // 伴侣
    public int addRate_;
    public string name_;

    public SailorPatnerConfig()
    {
        members_ = new List<int>();
    }

    public void Init(JsonValue json)
    {
        id_ = json.Get("id").GetInt();
        addRate_ = json.Get("addRate").GetInt();
        name_ = json.Get("name").GetString();
        members_.Clear();
        JsonValue membersValue = json.Get("members");
        // The members value may come as an array or as a string holding one, and the string form
        // is parsed with JsonUtility.ToObjectFromJS.
        if (!membersValue.IsArray())
        {
            membersValue = JsonUtility.ToObjectFromJS(membersValue.GetString());
        }
        for (int i = 0; i < membersValue.GetLength(); i++)
        {
            members_.Add(membersValue.Get(i).GetInt());
        }
    }
}
