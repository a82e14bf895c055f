/*
 * One fish kind's config: Init reads the catch, generation and treasure rates, id, name and score
 * from keys named like the fields without the trailing underscore.
 */
using System;

[Serializable]
public class FishConfig
{
    public float caughtRate_;
    public int id_;
    public string name_;
    public int score_;
    public float genRate_;
    public float treasureRate_;

    public virtual void Init(JsonValue json)
    {
        this.caughtRate_ = json.Get("caughtRate").GetFloat();
        this.genRate_ = json.Get("genRate").GetFloat();
        this.id_ = json.Get("id").GetInt();
        this.name_ = json.Get("name").GetString();
        this.score_ = json.Get("score").GetInt();
        this.treasureRate_ = json.Get("treasureRate").GetFloat();
    }
}
