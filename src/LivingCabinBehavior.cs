/*
 * Living cabin behavior that opens the sailor tab on selection, keeps its cabin while sailors are
 * assigned, and ignores upgrades.
 */
using System;
using UnityEngine;

[Serializable]
public class LivingCabinBehavior : WorkingCabinBehavior {
    public override void Select()
    {
        AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
        // During a guide speed-up step, selection only advances the guide and opens no panel.
        if(GuideManager.GetInstance().IsWorking() && GuideManager.GetInstance().IsSpeedUpAction()){
            GuideManager.GetInstance().SkipCurrentTransaction();
            return;
        }
        GameObject ui = SailorTabController.Create().gameObject;
        // The panel is pushed onto the navigator stack only while a guide runs.
        if(GuideManager.GetInstance().IsWorking()){
            NavigatorManager.GetInstance().PushUI(ui);
        }
    }

    public override void ResetCabin()
    {
        long[] sailors = GetInformationSource().GetSailors();
        // Any assigned sailor blocks the base reset.
        if(sailors.Length > 0)
            return;
        base.ResetCabin();
    }

    public override void SetInformationSource(CabinInfo info){
        base.SetInformationSource(info);
    }

    public override void InitName()
    {
        SetName(GetInformationSource().GetNameText(),string.Empty,ColorsFactory.GetInstance().livingColor);
    }

    public virtual string GetNameText()
    {
        return cabinInfo_.GetNameText();
    }

    public override void Upgrade(){}
}
