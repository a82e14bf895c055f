/*
 * Serialized holder of five string fields naming cannon, sail, statue, stern and flag model types.
 */
using UnityEngine;

[System.Serializable]
public class EquipTypeProps : MonoBehaviour {
	public string cannonModelType_;
	public string sailModelType_;
	public string statueModelType_;
	public string sternModelType_;
	public string flagModelType_;
	
	
	public EquipTypeProps(): base()
	{
		
	}

	public virtual void Main() {
		
	}
}
