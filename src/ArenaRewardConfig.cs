/*
 * Holds one row of the arena reward table, read from JSON by Init; ArenaManager stores each row at
 * index rank_ - 1, so ranks start at 1.
 */
using System;

using Boo.Lang;
using UnityEngine;

/// <summary>
/// 竞技场奖励设置
/// </summary>
[System.Serializable]
public class ArenaRewardConfig
{
    public int rank_;			// 排行
    public int repute_;			// 名望
    public int coin_;			// 金钱
    public int money_;			// 钻石

    public virtual void Init(JsonValue requireJson)
    {
        rank_ = requireJson.Get("rank").GetInt();
        repute_ = requireJson.Get("repute").GetInt();
        coin_ = requireJson.Get("coin").GetInt();	
        money_ = requireJson.Get("money").GetInt();
    }
}
