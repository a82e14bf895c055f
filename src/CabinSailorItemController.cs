/*
 * A sailor row on the cabin page. Create instantiates the row prefab under a parent at a given
 * position. Selecting a working sailor starts the inherited fire flow, and on success the sailor
 * is fired locally, the reply's currency is applied and the refresh callback is called.
 */
using System;
using UnityEngine;

[Serializable]
public class CabinSailorItemController : SailorListItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Cabin/CabinSailorItem";
	public Transform recruitButtonLabelTrans;
	
	public static CabinSailorItemController Create (GameObject parent, Vector3 position)
	{
		GameObject obj = Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		NGUIUtility.SetParent(obj, parent);
		obj.transform.localPosition = position;
		CabinSailorItemController controller = obj.GetComponent(typeof(CabinSailorItemController)) as CabinSailorItemController;
		controller.Init();
		return controller;
	}	
	
	public override void Start ()
	{
		// The list label and the button label both show the same hire text.
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_employ_verb"),recruitLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_employ_verb"),recruitButtonLabelTrans);
	}
	
	public override void OnSelectSailor (GameObject target)
	{
		if (sailor_.IsWorking()) {
			OnFireSailor();
		}
	}
	
	protected override void OnFireSuccess (JsonValue json)
	{
	    SailorManager.GetInstance().FireSailor(sailor_);
	    NetUtility.ProcessCurrency(json, true);
		if (null != refreshCallback_) {
			refreshCallback_.Call(new object[0]);
		}
	}
}
