/*
 * Holds the array of sail equipment types that the equipment factory indexes by id.
 */
using UnityEngine;

[System.Serializable]
public class AuxSailTypesCollection : MonoBehaviour {

	public SailEquipModelType[] sailEquipTypes_;
	
	public AuxSailTypesCollection(): base()
	{
		
	}
	
	public virtual void Main() {
		
	}
}
