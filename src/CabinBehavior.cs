/*
 * Base behaviour for a cabin in the scene. Init stores the CabinInfo through SetInformationSource,
 * which fetches the name brand from CabinFactory, reparents it under this cabin while keeping its
 * local position, and calls the overridable InitName. Init then stores the local position of a
 * child named Tip in tipPos_, when that child exists. GetCabinSize multiplies the cabinFrame box
 * collider's size by the frame's local scale.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinBehavior : MonoBehaviour {

	protected CabinInfo cabinInfo_;

	public GameObject cabinFrame;

	private GameObject name_;

	protected Vector3 tipPos_;

	public virtual void SetName (string name, string level, Color clr){
		CabinNameBehavior nameDisplay = name_.GetComponent<CabinNameBehavior> ();
		nameDisplay.SetName (name, level, clr);
	}

	public virtual void InitName (){}

	public virtual void Init (CabinInfo info)
	{
		SetInformationSource (info);

		Transform tipTrans = transform.FindChild ("Tip");
		if( tipTrans != null )
			tipPos_ = tipTrans.localPosition;
	}

	public virtual void SetInformationSource(CabinInfo info) {
		cabinInfo_ = info;

		name_ = CabinFactory.GetInstance( ).GetBrand ( cabinInfo_ );

		// Save current brand position
		var cabinPos = name_.transform.localPosition;

		// Override 2D UI Brand transform
		name_.transform.parent = transform;
		// Restore position
		name_.transform.localPosition = cabinPos;

		InitName ();
	}

	public virtual CabinInfo GetInformationSource() {
		return cabinInfo_;
	}
		
	public virtual Vector3 GetCabinSize() {
		BoxCollider collider = (BoxCollider)cabinFrame.collider;
		return new Vector3(
			collider.size.x*cabinFrame.transform.localScale.x,
			collider.size.y*cabinFrame.transform.localScale.y,
			collider.size.z*cabinFrame.transform.localScale.z);
	}

	public virtual void UpdateObjectsVisible(bool isVisible){}

	public virtual void Upgrade (){}

	public virtual void ResetCabin (){}
}
