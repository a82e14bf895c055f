/*
 * A sail model type: the constructor fixes kind_ to sail and allocates three sailModels slots,
 * which stay null until assigned.
 */
using System;


[Serializable]
public class SailEquipModelType : EquipModelType
{
    public int logoId_;
    public string equipTypeId_;
    public SailInnerType[] sailModels;

    public SailEquipModelType() {
        this.kind_ = EquipType.sail;
        this.sailModels = new SailInnerType[3];
    }
}
