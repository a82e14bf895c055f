/*
 * Builds a military cabin after the player picks a cabin type from a build list; the chosen config
 * replaces the default one before the cost check, and its id is sent with the request.
 */
using UnityEngine;

[System.Serializable]
public class BuildMilitaryStrategy : BuildStrategy 
{
	public BuildMilitaryStrategy (ClosedCabinBehavior closeCabin) : base(closeCabin) {}

	public override void BuildCabin ()
	{
		if(!PermitBuildCabin())
			return;
		
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
		
        GameObject preObj = CabinBuildListController.Create(1, KnapsackType.Coin, CallableAdapter.Create<CabinValueConfig>(PurchaseCabin)).gameObject;
		
		// While a guide is running, the list is pushed to the navigator.
		if(GuideManager.GetInstance().IsWorking())
			NavigatorManager.GetInstance().PushUI(preObj);
	}

	protected virtual void PurchaseCabin (CabinValueConfig cabinSelectConfig)
	{
		// CheckCost reads cabinValueConfig_, so it must be replaced first to charge the selected
		// cabin's cost.
		cabinValueConfig_ = cabinSelectConfig;
		if(CheckCost() == -1)
			return;
		
		SocketNetCommand socketNetCommand = new SocketNetCommand((short)SocketCommand.BUILD_CABIN, OnBuildCabin);
		socketNetCommand.AddField("index", cabinInfo_.GetIndex());
		socketNetCommand.AddField("cabinNameId", cabinSelectConfig.id_);
		SocketManager.GetInstance().Send (socketNetCommand);
	}
}
