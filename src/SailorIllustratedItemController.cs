/*
 * Builds one tile of the sailor illustrated grid. Create instantiates the tile under a parent at
 * local z -1 and calls Init, which shows the sailor's icon. Init tints the icon with INVIDE_COLOR
 * when the current ship has no sailor with that icon. SetSelect swaps the background between the
 * selected and normal sprites, and GetData returns the stored sailor to the owner.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class SailorIllustratedItemController : ListItemController
{
	public Transform iconTrans;
	public Transform backgroundTrans;

	private const string GUI_PATH = "GUI/Sailor/Illustrated/SailorIllustratedItem";
	private const string SPRITE_SELECTED = "box_selected";
	private const string SPRITE_NORMAL = "box_normal";
	private static readonly Color INVIDE_COLOR = new Color(0.38039216f, 0.34901962f, 0.34901962f, 1f);

	private SailorInfo item_;

	public static SailorIllustratedItemController Create(SailorInfo item, ICallable callback, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		Vector3 localPos = go.transform.localPosition;
		localPos.z = -1f;
		go.transform.localPosition = localPos;
		SailorIllustratedItemController item_controller;
		item_controller = (SailorIllustratedItemController)go.GetComponent(typeof(SailorIllustratedItemController));
		item_controller.Init(item, callback);
		return item_controller;
	}

	public virtual void Init(SailorInfo item, ICallable callback)
	{
		item_ = item;
		callback_ = callback;
		NGUIUtility.SetSprite(item_.GetIconImage(), iconTrans);
		// The match is made by icon, not by sailor identity, so any ship sailor with the same icon
		// keeps this tile untinted.
		if (!PlayerInfo.GetInstance().GetCurShip().HasSailorWithIcon(item_.GetIcon()))
			NGUIUtility.SetWidgetColor(INVIDE_COLOR, iconTrans);
	}

	public virtual void SetSelect(bool val)
	{
		if (val)
			NGUIUtility.SetSprite(SPRITE_SELECTED, backgroundTrans, true);
		else
			NGUIUtility.SetSprite(SPRITE_NORMAL, backgroundTrans, true);
	}

	public virtual SailorInfo GetData()
	{
		return item_;
	}
}
