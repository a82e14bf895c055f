/*
 * A cabin that is not built yet. Init picks the build strategy for the cabin's living, business or
 * military category, and Select starts building only once IsTurnToBought is true. The name shows
 * the unbuilt text with an empty level.
 */
using System;

[Serializable]
public class ClosedCabinBehavior : CabinBehavior
{
	private BuildStrategy buildStrategy_;
	
	public virtual void Start ()
	{
	}
	
	public override void Init (CabinInfo info)
	{
		base.Init(info);
		if (info.IsLivingCabin()) {
			buildStrategy_ = new BuildLivingStrategy(this);
		} else if (info.IsBusinessCabin()) {
			buildStrategy_ = new BuildBussinessStrategy(this);
		} else if (info.IsMilitaryCabin()) {
			buildStrategy_ = new BuildMilitaryStrategy(this);
		} else {
			UnityEngine.Debug.LogError("the row of cabin is invalid");
		}
	}
	
	public virtual void Select ()
	{
		if (GetInformationSource() == null) return;
		if (!GetInformationSource().IsTurnToBought()) return;
		buildStrategy_.BuildCabin();
	}
	
	public override void InitName ()
	{
		SetName(LanguageManager.GetInstance().GetText("cabin_unbuilt"), "", ColorsFactory.GetInstance().invalideColor);
	}

}
