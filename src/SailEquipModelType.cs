using System;


[Serializable]
public class SailEquipModelType : EquipModelType
{
    public int logoId_;
    public string equipTypeId_;
    public SailInnerType[] sailModels;

    public SailEquipModelType() {
        // Holds exactly three inner sail models.
        this.sailModels = new SailInnerType[3];
    }
}
