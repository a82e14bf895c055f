/*
 * Hosts the rob and convoy tabs in one panel. Create loads the prefab and calls Init for the
 * labels. NextFrame builds both tabs, parents them inactive and activates the rob tab. OnTabRob
 * and OnTabConvoy swap the active tab and update the header sprites through AssignTabs. OnResume
 * and OnClose pass through to whichever tab is active, so activeTab_ is null until NextFrame has
 * run.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RobTabController : UIRootComponent
{
    [NonSerialized]
    private const string GUI_PATH = "GUI/Warfare/Pirate/RobTabPanel";

    public UILabel robLabel;
    public UILabel convoyLabel;
    public UILabel closeLabel_;
    public Transform robTitleBg;
    public Transform convoyTitleBg;
    public GameObject preRobInfoSimpleItem;
    public GameObject preRobInfoItem;
    public GameObject preRankList;

    private TabItemController robTabController_;
    private TabItemController convoyTabController_;
    
    private List<RobInfoSimpleItemController> infoBarItemControllers_;
    
	private TabItemController activeTab_;
	
    public RobTabController() : base()
    {
        infoBarItemControllers_ = new List<RobInfoSimpleItemController>();
    }

    public static RobTabController Create()
    {
        GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
        RobTabController tabController = (RobTabController)go.GetComponent(typeof(RobTabController));
        tabController.Init();
        return tabController;
    }

    public virtual void Init()
    {
        robLabel.text = LanguageManager.GetInstance().GetText("dialog_rob_title");
        convoyLabel.text = LanguageManager.GetInstance().GetText("dialog_convoy_title");		
		closeLabel_.text = LanguageManager.GetInstance().GetText ("dialog_button_close");
    }

    public override void NextFrame()
	{
        robTabController_ = RobController.Create(this);
        AddTab(robTabController_);
		
		convoyTabController_ = ConvoyController.Create(this);
		AddTab(convoyTabController_);
				
		// Rob is the default tab; activeTab_ must be set here because the switch methods call
		// InActiveTab on it.
		robTabController_.ActiveTab();
		activeTab_ = robTabController_;
		
		AssignTabs();
	}
	
	public virtual void OnTabRob()
	{
		// Pressing the tab that is already active does nothing.
		if (activeTab_ == robTabController_)
			return ;
			
        activeTab_.InActiveTab();
        activeTab_ = robTabController_;
        activeTab_.ActiveTab();		
		
		AssignTabs();
	}
	
	public virtual void OnTabConvoy()
	{
		if (activeTab_ == convoyTabController_)
			return ;
			
        activeTab_.InActiveTab();
		activeTab_ = convoyTabController_;
		activeTab_.ActiveTab();
		
		AssignTabs();
	}
	
	/// <summary>
	/// Destroys the previous bar items, then walks the logs from the last entry back and skips
	/// attack logs. Each remaining log fills the next placeholder slot, using that slot's parent
	/// and position. For example, with 3 slots only the last three non-attack logs are shown.
	/// </summary>
	public virtual void RefreshRobInfoBar(RobLogInfo[] robInfos, GameObject[] robInfoSimpleObjects)
	{
		foreach (RobInfoSimpleItemController item in infoBarItemControllers_)
		{
			DestroyImmediate(item.gameObject);
		}
		infoBarItemControllers_.Clear();
		
        int len = 0;
		for (int i = robInfos.Length - 1; i >= 0; --i)
		{
            if (len >= robInfoSimpleObjects.Length)
                return;
                
			RobLogInfo robInfo = robInfos[i];
			
            if (!robInfo.IsAttack())
            {
			    RobInfoSimpleItemController controller = RobInfoSimpleItemController.Create(preRobInfoSimpleItem, robInfo, robInfoSimpleObjects[len].transform.parent.gameObject);
                controller.transform.localPosition = robInfoSimpleObjects[len].transform.localPosition;
                controller.transform.localScale = new Vector3(1,1,1);
			    infoBarItemControllers_.Add(controller);
			    ++len;
            }
		}
	}
	
	private void AssignTabs()
	{		
        NGUIUtility.SetSprite((activeTab_ == robTabController_) ? "tab_enge_pressed" : "tab_enge_normal", robTitleBg);
        NGUIUtility.SetSprite((activeTab_ == convoyTabController_) ? "tab_enge_pressed" : "tab_enge_normal", convoyTitleBg);
	}
	
	/// <summary>
	/// Every tab is parented at z -1 and starts inactive; NextFrame then activates one.
	/// </summary>
	private void AddTab(TabItemController tabItem)
	{
		NGUIUtility.SetParent(tabItem.gameObject, this.gameObject);
		int depth = -1;
		Vector3 pos = tabItem.transform.localPosition;
		tabItem.transform.localPosition = pos = new Vector3(pos.x, pos.y, depth);
        tabItem.InActiveTab();
	}
	
    public override void OnResume()
    {
        base.OnResume();
        activeTab_.OnResume();
    }

	public virtual void OnClose()
    {
        // Closing is ignored while ExecutionManager has a task; otherwise the active tab is ended
        // before the panel.
        if (ExecutionManager.GetInstance().HasTask())
            return;

        activeTab_.End();
		End();
    }
}
