/*
 * One clickable row in the token switch grid. Create instantiates the row prefab under the given
 * parent and calls Init, which stores the token and the click callback, shows the owned-sailor
 * marker, draws the icon and title, and adds one star prefab. Refresh redraws only the icon and
 * title, so the switch dialog can update a row after a trade.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SailorTokenSwitchListItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorTokenSwitchListItem";

	public Transform iconTrans;

	public Transform titleTrans;

	public Transform backgroundTrans;

	public GameObject starPointObj;

	public GameObject gotSailorObj;

	/// <summary>
	/// Token shown by this row; GetData returns it to the switch dialog.
	/// </summary>
	private SailorTokenInfo item_;

	public static SailorTokenSwitchListItemController Create(SailorTokenInfo item, ICallable callback, GameObject parent)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);
		// Only z is forced to -1; x and y keep the prefab's values until the grid repositions the
		// row.
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -1f);
		SailorTokenSwitchListItemController sailorTokenSwitchListItemController = (SailorTokenSwitchListItemController)gameObject.GetComponent(typeof(SailorTokenSwitchListItemController));
		sailorTokenSwitchListItemController.Init(item, callback);
		return sailorTokenSwitchListItemController;
	}

	public virtual void Init(SailorTokenInfo item, ICallable callback)
	{
		item_ = item;
		// callback_ is an inherited field; it receives this row when the row is clicked.
		callback_ = callback;
		NGUITools.SetActive(gotSailorObj, item_.HasSailor());
		Refresh();
		// The star prefab is added only here, so Refresh never creates a duplicate star.
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(item_.GetStar())));
		NGUIUtility.SetParent(gameObject, starPointObj);
	}

	public virtual void Refresh()
	{
		NGUIUtility.SetSprite(item_.GetIcon(), iconTrans);
		NGUIUtility.SetLabelText(item_.GetListTitle(), titleTrans);
	}

	public virtual void SetSelect(bool val)
	{
		if (val)
		{
			NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().listSelectedColor, backgroundTrans);
		}
		else
		{
			NGUIUtility.SetWidgetColor(Color.white, backgroundTrans);
		}
	}

	public virtual SailorTokenInfo GetData()
	{
		return item_;
	}
}
