/*
 * Builds one entry of the VIP level list. Create instantiates the prefab under the given parent at
 * local z -1. Init writes the level description and adds a numbered row for each display-only
 * config. For levels above 1 it also adds a row naming the previous level.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VIPListItemController : ListItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/User/VIPListItem";
	[System.NonSerialized]
	private const string LABLE_FORMAT = "{0}.{1}";
	
	public Transform descLabelTrans;
	public UIGrid uiGrid;
	
	public static VIPListItemController Create(int index, List<VipItemConfig> items, GameObject parent)
	{
		GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(go, parent);
		Vector3 position = go.transform.localPosition;
		position.z = -1;
		go.transform.localPosition = position;
		VIPListItemController controller = (VIPListItemController)go.GetComponent(typeof(VIPListItemController));
		controller.Init(index, items);
		return controller;
	}
	
	public virtual void Init(int index, List<VipItemConfig> items)
	{
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_vip_desc_notify"), index), descLabelTrans);
		
		int counter = 1;
		// A null config list yields no rows. Numbering counts only displayed configs, so [shown,
		// hidden, shown] gives rows 1 and 2.
		foreach (VipItemConfig item in items ?? new List<VipItemConfig>())
		{
			if (item.IsDisplay() == false)
				continue;
			
			VIPListSubItemController.Create(string.Format(LABLE_FORMAT, counter, item.GetLocalName()), uiGrid.gameObject);
			++counter;
		}
		
		if (index > 1)
			VIPListSubItemController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_vip_contain_notify"), index - 1), uiGrid.gameObject);
	}
}
