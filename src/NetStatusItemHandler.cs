/*
 * Handles one response status: it can show an info message in a confirm panel, then it passes the
 * response JSON to an optional callback.
 */
using System;
using Boo.Lang.Runtime;
using Boo.Lang;
using UnityEngine;

[System.Serializable]
public class NetStatusItemHandler
{
    private int statusCode_;
    private string info_;
    private bool isInfo_;
    private Action<JsonValue> fun_;
    private JsonValue json_;
    
    private bool isError_;
    
    /// <summary>
    /// The short form always shows the info panel, because it passes isInfo as true.
    /// </summary>
    public NetStatusItemHandler(int statusCode, string info, Action<JsonValue> fun)
        : this(statusCode, true, info, fun)
    {
        
    }
    
    public NetStatusItemHandler(int statusCode, bool isInfo, string info, Action<JsonValue> fun)
    {
        statusCode_ = statusCode;
        info_ = info;
        fun_ = fun;
        isInfo_ = isInfo;
    }
    
    public virtual int GetStatusCode()
    {
        return statusCode_;
    }
    
    public virtual void Execute(JsonValue json)
    {
        // The JSON is kept in json_ until the callback runs, because with an info panel that
        // happens only after the user confirms.
        json_ = json;
        if (isInfo_)
        {
            UIConfirmController confirm = UIConfirmController.CreateRootPanel(delegate(GameObject target) {
                OnInfoFinish();
            }, info_);
            // The panel is placed at the top UI depth so it appears above other panels.
            confirm.SetFinalDepth(GlobalConfig.TOP_UI_DEPTH);
        }
        else
        {
            OnInfoFinish();
        }
    }
    
    private void OnInfoFinish()
    {
        // Without a callback the stored JSON is simply dropped.
        if (RuntimeServices.EqualityOperator(fun_, null))
        {
            json_ = null;
            return;
        }
        fun_(json_);
        // json_ is cleared after the call so the handler does not keep the last response.
        json_ = null;
    }
    
    public virtual void SetFunction(Action<JsonValue> func)
    {
        fun_ = func;
    }
}
