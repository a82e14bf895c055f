/*
 * Shared build flow for a closed cabin. Subclasses call PermitBuildCabin, then PurchaseCabin
 * checks the coin cost and sends BUILD_CABIN, and OnBuildCabin applies the reply. The constructor
 * fixes the cabin info, the default cost config for the cabin type, and the number of active
 * cabins of that type.
 */
using UnityEngine;

[System.Serializable]
public class BuildStrategy
{
	public BuildStrategy (ClosedCabinBehavior closeCabin)
	{
		closeCabin_ = closeCabin;
		cabinInfo_ = closeCabin_.GetInformationSource();
		cabinValueConfig_ = CabinConfigManager.GetInstance().GetBuildingValuesByCabinType( cabinInfo_.GetCabinType() );
		curCabinTypeCount_ = PlayerInfo.GetInstance().GetCurShip().GetActiveCabinTypeNumber( cabinInfo_.GetCabinType() );
	}
	
	protected virtual bool PermitBuildCabin ()
	{
		if(CabinManager.GetInstance().PermitBuild(cabinInfo_))
			return true;
		
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_full_of_builder"));

        return false;
	}

	/// <summary>
	/// Returns -1 after showing a tip when coins are short, otherwise the cost; callers treat only
	/// -1 as failure, so a cost of 0 passes.
	/// </summary>
	protected virtual int CheckCost ()
	{
        int costCoin = cabinValueConfig_.costCoin_;
		
        if (!PlayerInfo.GetInstance().IsCoinEnough(costCoin))
        {
            WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
            return -1;
        }

		return costCoin;
	}

    public virtual void BuildCabin ()
	{
	}

	protected virtual void PurchaseCabin ()
	{
		if(CheckCost() == -1)
			return;
		
		SocketNetCommand socketNetCommand = new SocketNetCommand((short)SocketCommand.BUILD_CABIN, OnBuildCabin);
		socketNetCommand.AddField("index", cabinInfo_.GetIndex());
		SocketManager.GetInstance().Send (socketNetCommand);
	}

	/// <summary>
	/// Reads the cabin name id and build end time from the reply, registers the cabin as building,
	/// then applies the currency fields from the same JSON.
	/// </summary>
	protected virtual void OnBuildCabin (JsonValue json)
	{
		int cabinNameId = json.Get("cabinNameId").GetInt();
		int endTime = json.Get("buildEndTime").GetInt();

		CabinManager.GetInstance().BuildCabin(cabinInfo_, cabinNameId, endTime);

		NetUtility.ProcessCurrency(json, true);

		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Build);
	}

	protected ClosedCabinBehavior closeCabin_;
	protected CabinInfo cabinInfo_;
    protected CabinValueConfig cabinValueConfig_;
	protected int curCabinTypeCount_;
}
