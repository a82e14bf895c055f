/*
 * One row in the training list. Create instantiates the row prefab under the given parent, pushes
 * it to z -1 and calls Init. Init stores the sailor and the click callback, fills the row through
 * SailorUtility.Assemble and shows the perfect marker when IsAtDreamWork is true. Refresh re-runs
 * Assemble after a saved bonus but leaves the perfect marker as set by Init.
 */
using System;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SailorTrainListItemController : ListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorTrainListItem";

	public Transform backgroundTrans;

	public GameObject perfectObj;

	/// <summary>
	/// Sailor behind this row; the training tab reads it through GetSailor.
	/// </summary>
	private SailorInfo sailor_;

	public static SailorTrainListItemController Create(SailorInfo sailor, ICallable callback, GameObject parent)
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(gameObject, parent);
		gameObject.transform.localPosition = new Vector3(gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -1f);
		SailorTrainListItemController sailorTrainListItemController = (SailorTrainListItemController)gameObject.GetComponent(typeof(SailorTrainListItemController));
		sailorTrainListItemController.Init(sailor, callback);
		return sailorTrainListItemController;
	}

	public virtual void Init(SailorInfo sailor, ICallable callback)
	{
		sailor_ = sailor;
		// callback_ is an inherited field that receives this row when it is clicked.
		callback_ = callback;
		SailorUtility.Assemble(transform, sailor_);
		NGUITools.SetActive(perfectObj, sailor_.IsAtDreamWork());
	}

	public virtual void Refresh()
	{
		SailorUtility.Assemble(transform, sailor_);
	}

	/// <summary>
	/// A selected row takes the shared list highlight color; deselecting restores white.
	/// </summary>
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

	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}
}
