/*
 * Collects the request fields of a network command in a JSON object, alongside the short command
 * code that GetCommandCode returns.
 */
using System;

[System.Serializable]
public class NetCommand
{
    protected JsonValue fieldMap_;
    protected short code_;
    
    public NetCommand()
    {
        fieldMap_ = new JsonValue();
    }
    
    public virtual void SetField(JsonValue fields)
    {
        // Replaces the whole field object, so fields added earlier are lost and later AddField
        // calls write into the new one.
        fieldMap_ = fields;
    }

    public virtual void AddField(string key, int value)
    {
        fieldMap_.Add(key, value);
    }
    
    public virtual void AddField(string key, long value)
    {
        fieldMap_.Add(key, value);
    }
    
    public virtual void AddField(string key, string value)
    {
        fieldMap_.Add(key, value);
    }

    public virtual void AddField(string key, JsonValue value)
    {
        fieldMap_.Add(key, value);
    }
    
    public virtual short GetCommandCode()
    {
        return code_;
    }
}
