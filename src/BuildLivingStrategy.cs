/*
 * Builds a living cabin: it plays the sailor page sound and sends the base build request.
 */
using UnityEngine;

[System.Serializable]
public class BuildLivingStrategy : BuildStrategy 
{
	public BuildLivingStrategy (ClosedCabinBehavior closeCabin) : base(closeCabin) {}
		
	/// <summary>
	/// Handles the reply the same way as the base class, except that the cabin is registered
	/// through BuildLivingCabin.
	/// </summary>
	protected override void OnBuildCabin (JsonValue json)
	{
		int cabinNameId = json.Get("cabinNameId").GetInt();
		int endTime = json.Get("buildEndTime").GetInt();

		CabinManager.GetInstance().BuildLivingCabin(cabinInfo_, cabinNameId, endTime);

        NetUtility.ProcessCurrency(json, true);

		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Build);
	}
	
	public override void BuildCabin ()
	{
		if(!PermitBuildCabin())
			return;
		
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
		PurchaseCabin();
	}
}
