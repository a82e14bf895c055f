/*
 * One fish group's config, with speed and group generation rates read by Init.
 */
using System;

[Serializable]
public class FishGroupConfig
{
    public int id_;
    public float speedRate_;
    public float groupGenRate_;

    public virtual void Init(JsonValue json)
    {
        this.speedRate_ = json.Get("speedRate").GetFloat();
        this.id_ = json.Get("id").GetInt();
        this.groupGenRate_ = json.Get("groupGenRate").GetFloat();
    }
}
