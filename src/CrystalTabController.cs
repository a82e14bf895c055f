/*
 * Hosts the crystal panel with two tabs: inlay and synthesis. Init sets the labels. NextFrame then
 * creates the inlay tab at once and the synthesis tab one coroutine step later, and NextSecFrame
 * opens the inlay tab. ActiveTab keeps exactly one registered tab active and records it in
 * currentTab_, which the resume and paging calls are forwarded to.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using Boo.Lang.Runtime;

[Serializable]
public class CrystalTabController : UIRootComponent
{
	// 界面路径
	[NonSerialized]
	static private string GUI_PATH = "GUI/Crystal/CrystalTabPanel";
	
	public Transform closeTrans;
	
	public GameObject firstObj;
	public GameObject secObj;
	
	
	private Dictionary<GameObject, TabItemController> tabs_;
	private TabItemController currentTab_;
	private CabinInfo cabin_;
	
	public CrystalTabController ()
	{
		tabs_ = new Dictionary<GameObject, TabItemController>();
	}
	
	static public CrystalTabController Create (CabinInfo cabin)
	{
		GameObject obj = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		CrystalTabController comp = (CrystalTabController)obj.GetComponent(typeof(CrystalTabController));
		comp.Init(cabin);
		return comp;
	}
	
	public virtual void Init (CabinInfo cabin)
	{
		cabin_ = cabin;
		SetIsHideMaskLayer(false);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_crystal_inlay_title"), firstObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_crystal_synthetic_title"), secObj.transform.FindChild("Label"));
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
	}
	
	public override void NextFrame ()
	{
		AddTab(firstObj, CrystalInlayController.Create(cabin_));
		// The synthesis panel is created in a coroutine, after the inlay panel. Yielding a plain
		// value waits until the next frame, whatever the value is.
		StartCoroutine(LoadStep());
	}
	
	public virtual IEnumerator LoadStep ()
	{
		yield return 5;
		AddTab(secObj, CrystalSyntheticController.Create());
	}
	
	public override void NextSecFrame ()
	{
		ActiveTab(firstObj);
	}
	
	public virtual void OnTab (GameObject target)
	{
		ActiveTab(target);
	}
	
	public virtual void OnClose(GameObject target)
	{
		End();
	}
	
	public override void End ()
	{
		foreach(TabItemController tab in tabs_.Values)
		{
			// Every tab is told to deactivate before the base End runs.
			tab.Unactive();
		}
		
		base.End();
	}
	
	public override void OnResume ()
	{
		base.OnResume();
		currentTab_.OnResume();
	}
	
	public override void OnPrePage ()
	{
		currentTab_.OnPrePage();
	}
	
	public override void OnNextPage ()
	{
		currentTab_.OnNextPage();
	}
	
	private void ActiveTab (GameObject tabObj)
	{
		// If tabObj was never added, TryGetValue sets currentTab_ to null and no tab changes
		// state.
		if (tabs_.TryGetValue(tabObj, out currentTab_))
		{
			foreach(KeyValuePair<GameObject, TabItemController> pair in tabs_)
			{
				// Every other tab is deactivated and unhighlighted before the chosen tab is
				// activated.
				if (pair.Key != tabObj)
				{
					pair.Value.InActiveTab();
					SelectTab(pair.Key, false);
				}
			}
			
			currentTab_.ActiveTab();
			SelectTab(tabObj, true);
		}
	}

	private void AddTab (GameObject tabObj, TabItemController tabItem)
	{
		// Dictionary.Add throws when the same tab object is added twice. Each new panel is
		// parented under this panel at local z -1 and starts inactive.
		tabs_.Add(tabObj, tabItem);
		NGUIUtility.SetParent(tabItem.gameObject, gameObject);
		Vector3 pos = tabItem.transform.localPosition;
		pos.z = -1;
		tabItem.transform.localPosition = pos;
		
		tabItem.InActiveTab();
	}
	
	private void SelectTab (GameObject tabObj, bool isSelect)
	{
		// Only the first UISprite under the tab object is switched, between the pressed and normal
		// sprite names.
		UISprite tab = tabObj.GetComponentInChildren<UISprite>();
		if (null != tab)
		{
			tab.spriteName = isSelect ? "tab_enge_pressed" : "tab_enge_normal";
		}
	}
}
