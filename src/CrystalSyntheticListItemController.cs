/*
 * Is one entry in the crystal synthesis list. It shows a crystal's icon and count, hides itself
 * when the count is zero, and tints its background when selected. Create builds it from the prefab
 * under a parent object; Init stores the item and the selection callback, then draws the entry.
 */
using System;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class CrystalSyntheticListItemController : ListItemController
{
	// 界面路径
	[NonSerialized]
	static private string GUI_PATH = "GUI/Crystal/CrystalSyntheticListItem";
	
	public Transform iconTrans;
	public Transform titleTrans;
	public Transform backgroundTrans;
	
	private CrystalItem item_;
	
	
	public CrystalSyntheticListItemController ()
	{
	}
	
	static public CrystalSyntheticListItemController Create (CrystalItem item, Boo.Lang.ICallable callback, GameObject parent)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		// After parenting, the local z is set to -1 so the entry sits at a fixed depth inside the
		// grid.
		NGUIUtility.SetParent(obj, parent);
		Vector3 pos = obj.transform.localPosition;
		pos.z = -1;
		obj.transform.localPosition = pos;
		CrystalSyntheticListItemController comp = (CrystalSyntheticListItemController)obj.GetComponent(typeof(CrystalSyntheticListItemController));
		comp.Init(item, callback);
		return comp;
	}
	
	public virtual void Init (CrystalItem item, Boo.Lang.ICallable callback)
	{
		item_ = item;
		// callback_ is inherited from ListItemController and receives this entry when it is
		// chosen.
		callback_ = callback;
		Refresh();
	}

	public virtual void Refresh ()
	{
		// Refresh is drawn from the shared CrystalItem. A zero count deactivates the whole entry,
		// which leaves it out of the grid layout.
		if (item_.GetNum() > 0)
		{
			NGUITools.SetActive(gameObject, true);
			NGUIUtility.SetSprite(item_.GetIcon(), iconTrans, true);
			NGUIUtility.SetLabelText(item_.GetNum().ToString(), titleTrans);
		}
		else
		{
			NGUITools.SetActive(gameObject, false);
		}
	}

	public virtual void SetSelect (bool val)
	{
		if (val)
		{
			// Selected entries take the shared list highlight colour, and unselected ones go back
			// to white.
			NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().listSelectedColor, backgroundTrans);
		}
		else
		{
			NGUIUtility.SetWidgetColor(Color.white, backgroundTrans);
		}
	}

	public virtual CrystalItem GetItem ()
	{
		return item_;
	}
}
