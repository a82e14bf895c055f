/*
 * Shows the detail panel for one help topic. It sets the title and the close button text, adds one
 * row per sub-entry to the table, and lays them out. Closing goes through the mask-aware ending.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;


[System.Serializable]
public class HelpInfoController : UIMaskComponent
{
	[NonSerialized]
	private static string GUI_PATH = "GUI/Help/HelpInfoPanel";
	
	public static HelpInfoController Create(HelpTipInfo helpInfo)
	{
		GameObject newObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		HelpInfoController controller = (HelpInfoController)newObject.GetComponent(typeof(HelpInfoController));
		controller.Init(helpInfo);			
		return controller;
	}	

	public Transform tilteTrans;
	public Transform closeTrans;
	
	public UITable table;

	
	private HelpTipInfo info_;	


	public virtual void Init(HelpTipInfo helpInfo)
	{
		info_ = helpInfo;

		NGUIUtility.SetLabelText(info_.GetTitle(), tilteTrans);
		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		
		List<HelpTipSubInfo> content = info_.GetContent();
		foreach(HelpTipSubInfo subInfo in content)
			HelpInfoItemController.Create(subInfo, table.gameObject);
		
		// Called after all rows exist so the table places them together.
		table.Reposition();
	}
	
	//返回
	public virtual void OnClose()
	{
		// EndWithMask is used rather than End, so the mask that comes with this panel is removed
		// too.
		EndWithMask();
	}
}
