/*
 * One row in the sailor upgrade list. Create instantiates the row prefab under a parent. Init
 * keeps the sailor and the selection callback, fills the row's SailorDetail child through
 * SailorUtility.Assemble, and shows perfectObj when the sailor is at its dream work. SetSelect
 * tints the background, which the owning controller uses to keep a single selection.
 */
using System;
using UnityEngine;
		
[Serializable]
public class SailorUpgradeListItemController : ListItemController
{
	private const string GUI_PATH = "GUI/Sailor/SailorUpgradeListItem";
	
	public Transform backgroundTrans;
	
	public GameObject perfectObj;
	
	private SailorInfo sailor_;
	
	public static SailorUpgradeListItemController Create (SailorInfo sailor, Boo.Lang.ICallable callback, GameObject parent)
	{
		GameObject root = (GameObject)GameObject.Instantiate (Resources.Load (GUI_PATH));
		
		NGUIUtility.SetParent(root, parent);
		
		Vector3 position = root.transform.localPosition;
		// Local z is set to -1 after parenting, so the row gets that depth whatever the prefab
		// held.
		position.z = -1;
		root.transform.localPosition = position;
		
		SailorUpgradeListItemController item = (SailorUpgradeListItemController)root.GetComponent (typeof(SailorUpgradeListItemController));
		
		item.Init (sailor, callback);
		
		return item;
	}
	
	public virtual void Init (SailorInfo sailor, Boo.Lang.ICallable callback)		
	{
		sailor_ = sailor;
		// callback_ is not declared in this class and comes from the base class.
		callback_ = callback;
		
		SailorUtility.Assemble( transform, sailor_ );
		NGUITools.SetActive( perfectObj, sailor_.IsAtDreamWork() );
	}
	
	public virtual void Refresh ()
	{
		// Refresh only re-assembles the detail view; perfectObj keeps the state Init gave it.
		SailorUtility.Assemble( transform, sailor_ );
	}
	
	public virtual void SetSelect (bool val)
	{
		if (val) {
			NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().listSelectedColor, backgroundTrans);
		} else {
			NGUIUtility.SetWidgetColor(Color.white, backgroundTrans);
		}
	}
	
	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}
}
