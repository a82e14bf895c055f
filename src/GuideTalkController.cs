/*
 * Shows one guide dialogue step as a panel built from a prefab. Closing the panel ends the step
 * through GuideManager.EndAction, and the skip button asks the server to skip the whole guide.
 */
using System;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;


[System.Serializable]
public class GuideTalkController : UIComponent
{
	private const string GUI_PATH = "GUI/Guide/GuideTalkPanel";
	
	public static GuideTalkController Create(GuideItem item)
	{
		GameObject newObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		GuideTalkController controller = (GuideTalkController)newObject.GetComponent(typeof(GuideTalkController));
		controller.Init(item);			
		return controller;
	}
	
	public Transform talkLabelTrans;
	public Transform skipLabelTrans;
	
	private GuideItem item_;
	
	public virtual void Init(GuideItem item)
	{
		item_ = item;

		NGUIUtility.SetLabelText(item.GetLocalDesc(), talkLabelTrans);

		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_skip_guide"), skipLabelTrans);
	}

	public virtual void OnClose()
	{
		GuideManager.GetInstance().EndAction();
	}
		
	public virtual void OnSkipGuide()
	{
		GuideManager.GetInstance().SkipAllGuide();
	}
}
