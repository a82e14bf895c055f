/*
 * Extends FactoryItemPair with a string type id and an EquipType kind.
 */
using System;

[Serializable]
public class EquipModelType : FactoryItemPair
{
    public string typeId_;
    public EquipType kind_;
}
