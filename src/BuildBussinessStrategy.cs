/*
 * Builds a business cabin directly through the base purchase request once building is permitted.
 */
using UnityEngine;

[System.Serializable]
public class BuildBussinessStrategy : BuildStrategy 
{
	public BuildBussinessStrategy (ClosedCabinBehavior closeCabin) : base(closeCabin) {}

	public override void BuildCabin ()
	{
		if(!PermitBuildCabin())
			return;

		PurchaseCabin();
	}
}
