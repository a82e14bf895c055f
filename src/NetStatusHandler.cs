/*
 * Routes a server response to the handler registered for its status code.
 */
using System;
using System.Collections.Generic;

[System.Serializable]
public class NetStatusHandler
{
    Dictionary<int, NetStatusItemHandler> handlers_;
    
    public NetStatusHandler()
    {
        handlers_ = new Dictionary<int, NetStatusItemHandler>();
    }
    
    public virtual void AddItemHandler(NetStatusItemHandler itemHandler)
    {
        // Each status code keeps one handler; registering a second one with the same code replaces
        // the first.
        handlers_[itemHandler.GetStatusCode()] = itemHandler;
    }
    
    public virtual bool Response(JsonValue json)
    {
        // Reads the "sc" field, runs the matching handler and returns true, or returns false when
        // no handler is registered so the caller can deal with it.
        int sc = json.Get("sc").GetInt();
        if (handlers_.ContainsKey(sc))
        {
            NetStatusItemHandler itemHandler = handlers_[sc];
            itemHandler.Execute(json);
            return true;
        }
        return false;
    }
    
    public virtual NetStatusItemHandler GetItemHandler(int statusCode)
    {
        NetStatusItemHandler itemHandler = null;
        // Returns null for an unregistered code rather than throwing.
        return handlers_.TryGetValue(statusCode, out itemHandler) == false ? null: itemHandler;
    }
    
}
