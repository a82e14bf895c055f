/*
 * Holds string constants naming the ship part kinds, the body model prefix and the default ship
 * type. DEFAULT_SHIP_TYPE, "body_1", uses the kind_suffix form that EquipTypeConfig.Init splits,
 * and its prefix matches SHIP_KIND_BODY.
 */
using System;
using UnityEngine;
using Boo.Lang;


[Serializable]
public class EquipProps
{
    [NonSerialized]
    public const string SHIP_KIND_BODY = "body";
    [NonSerialized]
    public const string BODY_MODEL_PREFIX = "ship";
    [NonSerialized]
    public const string SHIP_KIND_CANNON = "cannon";
    [NonSerialized]
    public const string SHIP_KIND_STERN = "stern";
    [NonSerialized]
    public const string SHIP_KIND_STATUE = "statue";
    [NonSerialized]
    public const string SHIP_KIND_FLAG = "flag";
    [NonSerialized]
    public const string SHIP_KIND_SAIL = "sail";
    [NonSerialized]
    public const string DEFAULT_SHIP_TYPE = "body_1";

}
