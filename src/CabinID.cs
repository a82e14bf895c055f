/*
 * Holds only const string building ids, with no state or methods. Some constant names differ from
 * their values, for example PRISON_ID is "Jail" and STORE_ID is "Cheese".
 */
using System;
using UnityEngine;
using Com.Nucleus;


/**
 * 游戏配置建筑id常量定义类
 */
[Serializable]
public class CabinID
{
    #region Constants

    [NonSerialized]
    public const string BAR_ID = "Bar";
    [NonSerialized]
    public const string TAILOR_ID = "Tailor";
    [NonSerialized]
    public const string PRISON_ID = "Jail";
    [NonSerialized]
    public const string SAILOR_TOKEN_ID = "Club";
    [NonSerialized]
    public const string SAILOR_ILLUSTRATED_ID = "Library";
    [NonSerialized]
    public const string FISH_ID = "Fish";
    [NonSerialized]
    public const string STORE_ID = "Cheese";
    [NonSerialized]
    public const string ARMAMENT_ID = "Smithy";


    #endregion

}
