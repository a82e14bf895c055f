/*
 * Military cabin behavior that names itself with its level in the military color; on selection it
 * plays a sound and opens the military cabin panel, which is pushed onto the navigator during a
 * guide.
 */
using System;
using UnityEngine;

[Serializable]
public class MilitaryCabinBehavior : WorkingCabinBehavior {
    public override void SetInformationSource(CabinInfo info){
        base.SetInformationSource(info);
    }

    public override void Select()
    {
        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
        GameObject ui = MilitaryCabinController.Create(this).gameObject;
        if(GuideManager.GetInstance().IsWorking()){
            NavigatorManager.GetInstance().PushUI(ui);
        }
    }

    public override void InitName()
    {
        SetName(GetInformationSource().GetNameText(),cabinInfo_.GetLevel().ToString(),ColorsFactory.GetInstance().militaryColor);
    }
}
