/*
 * Builds one prison list row. Create instantiates the row prefab under the given parent, sets its
 * local z to -1 and calls Init. Init stores the sailor and the selection callback, assembles the
 * sailor's visuals on this row and shows its coin cost. GetSailor hands the stored sailor back to
 * the owning list.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class PrisonListItemController : ListItemController
{
	public Transform reputeTrans;

	private SailorInfo sailor_;

	private const string GUI_PATH = "GUI/Sailor/PrisonListItem";

	public static PrisonListItemController Create(SailorInfo sailor, ICallable callback, GameObject parent)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		// Only z is changed here; x and y keep whatever SetParent left.
		Vector3 localPos = go.transform.localPosition;
		localPos.z = -1f;
		go.transform.localPosition = localPos;
		PrisonListItemController item_controller;
		item_controller = (PrisonListItemController)go.GetComponent(typeof(PrisonListItemController));
		item_controller.Init(sailor, callback);
		return item_controller;
	}

	public virtual void Init(SailorInfo sailor, ICallable callback)
	{
		sailor_ = sailor;
		callback_ = callback;

		SailorUtility.Assemble(transform, sailor_);

		NGUIUtility.SetLabelText(sailor_.GetCostCoin().ToString(), reputeTrans);
	}

	public virtual SailorInfo GetSailor()
	{
		return sailor_;
	}
}
