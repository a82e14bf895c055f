/*
 * Builds the help tab. It lists the FAQ entries and the guide topics, then adds one status row for
 * each daily counter or reward the player can currently use. Several rows only appear once the
 * player reaches a level, nobility or VIP threshold. Choosing an entry opens its detail panel.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

using Object = UnityEngine.Object;
using MyGUITools;


[System.Serializable]
public class HelpController : TabItemController
{
	private const string GUI_PATH = "GUI/Help/HelpPanel";
	/// <summary>
	/// NGUI color markup. A colour tag wraps "current/max", and [-] ends it.
	/// </summary>
	private const string LABEL_FORMAT = "[{2}]{0}/{1}[-]";
	
	/// <summary>
	/// Loads and creates the panel from its prefab, then fills it at once through Init.
	/// </summary>
	public static HelpController Create()
	{
		GameObject newObject = (GameObject)Object.Instantiate(Resources.Load(GUI_PATH));
		HelpController controller = (HelpController)newObject.GetComponent(typeof(HelpController));
		controller.Init();			
		return controller;
	}
	
	public Color greenColor;
	public Color redColor;
	
	public UITable	uiTable;
	public UIGrid uiFAQGrid;
	public UIGrid uiGuideGrid;
	
	public Transform faqLabelTrans;
	public Transform guideLabelTrans;

	public virtual void Init()
	{	
		//标题
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_help_faq"), faqLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_help_guide"), guideLabelTrans);
		

		// Expects at least two groups: index 0 fills the FAQ grid and index 1 fills the guide
		// grid.
		List<HelpTipTopInfo> data = HelpManager.GetInstance().GetData();
		
		AddHelpItem(data[0],uiFAQGrid);
		
		//游戏指引
		AddHelpItem(data[1],uiGuideGrid);
		
		//显示个人基本信息	
		AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_1"),PlayerInfo.GetInstance().GetBuyPpTimes(),PlayerInfo.GetInstance().GetBuyPpTotalTimes());
		AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_daily_task"),PlayerInfo.GetInstance().GetDailyTaskTimes(),PlayerInfo.GetInstance().GetMaxDailyTaskTimes());
		AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_4"),PlayerInfo.GetInstance().GetRefreshSkillTimes(),PlayerInfo.GetInstance().GetRefreshSkillTotalTimes());
		AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_daily_switch_sailor_token"),PlayerInfo.GetInstance().GetAvailableSwitchSailorTokenTimes(),PlayerInfo.GetInstance().GetMaxSwitchSailorTokenTimes());
		// Yes/no rows only switch the text between the claimed and not-claimed labels and carry no
		// colour.
		AddHelpTipItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_6"), PlayerInfo.GetInstance().IsGetDailyPpTask() ? LanguageManager.GetInstance().GetText("dialog_label_got_reward_task"):LanguageManager.GetInstance().GetText("dialog_label_not_get_reward_task"));
		

		// The nobility task rows appear only above nobility level 1.
		if(PlayerInfo.GetInstance().GetNobilityLevel() > 1)
		{
			AddHelpTipItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_8"), PlayerInfo.GetInstance().IsGetDailyNobilityTask() ? LanguageManager.GetInstance().GetText("dialog_label_got_reward_task"):LanguageManager.GetInstance().GetText("dialog_label_not_get_reward_task"));	
			AddHelpTipItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_daily_nobility_pp"), PlayerInfo.GetInstance().IsGetDailyNobilityPpTask() ? LanguageManager.GetInstance().GetText("dialog_label_got_reward_task"):LanguageManager.GetInstance().GetText("dialog_label_not_get_reward_task"));
		}
		if(((UserEntity)PlayerInfo.GetInstance()).GetVipLevel() > 0)
		{
			AddHelpTipItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_10"), PlayerInfo.GetInstance().IsGetVipDailyMoneyTask() ? LanguageManager.GetInstance().GetText("dialog_label_got_reward_task"):LanguageManager.GetInstance().GetText("dialog_label_not_get_reward_task"));	
		}

		// The pillage rows only appear once the player reaches the configured pillage level. The
		// first row shows a ready or homeward text depending on whether robberies remain.
		if(((UserEntity)PlayerInfo.GetInstance()).GetLevel() >= GlobalConfigManager.BaseLevelOfPillage)
		{
			AddHelpTipItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_9"), PlayerInfo.GetInstance().GetRobAvailableCount() > 0 ? LanguageManager.GetInstance().GetText("dialog_label_rob_prepared"):LanguageManager.GetInstance().GetText("dialog_label_rob_homeward_bound"));	
			AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_daily_convoy_count"),RobManager.GetInstance().GetConvoyCount(),GlobalConfigManager.ConvoyMaxCount);
		}
		if(((UserEntity)PlayerInfo.GetInstance()).GetLevel() >= GlobalConfigManager.BaseLevelOfArena)
			AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_arena"),ArenaManager.GetInstance().GetBattleTimes(),GlobalConfigManager.MaxPillageTimesOfArena);
		if(((UserEntity)PlayerInfo.GetInstance()).GetLevel() >= GlobalConfigManager.BaseLevelOfTreasure)
			AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_treasure"),TranscriptManager.GetInstance().GetAvailableTreasureCount(),TranscriptManager.GetInstance().GetTreasureCount());	
		// The fish row uses the unlock level of the cabin registered as "Fish", so the config must
		// contain that cabin.
		int cabinId = CabinFactory.GetInstance().GetCabinId("Fish");
		CabinNamesConfig config = CabinConfigManager.GetInstance().GetCabinNamesConfig(cabinId);
		if(((UserEntity)PlayerInfo.GetInstance()).GetLevel() >= config.level_)
			AddNumHelpItem(LanguageManager.GetInstance().GetText("dialog_assistant_item_daily_fish"),PlayerInfo.GetInstance().GetAvailableFishTimes(),PlayerInfo.GetInstance().GetMaxFishTimes());	
		
		// Runs once, after every row is added, so the table lays out all of them together.
		uiTable.Reposition();
	}

	/// <summary>
	/// The object is turned on before the base activation and turned off only after the base
	/// deactivation.
	/// </summary>
	public override void ActiveTab()
	{
		NGUITools.SetActive(gameObject,true);
		base.ActiveTab();
	}
	
	public override void InActiveTab()
	{
		base.InActiveTab();
		
		NGUITools.SetActive(gameObject,false);
	}

	private void AddNumHelpItem(string content,int currentVal,int maxVal)
	{
		//添加项目	
		string val = null;
		// For 3 of 5, this gives "[green]3/5[-]". At 0 of 5 the same text uses the red tag.
		if(currentVal > 0)
			val = string.Format(LABEL_FORMAT,currentVal,maxVal,NGUITools.EncodeColor(greenColor));
		else
			val = string.Format(LABEL_FORMAT,currentVal,maxVal,NGUITools.EncodeColor(redColor));
		AddHelpTipItem(content,val);
	}
	
	//选择TAB
	public virtual void OnSelect(HelpItemController item)
	{
		// Opens a separate detail panel for the chosen entry.
		HelpInfoController.Create(item.GetData());	
	}
	
	/// <summary>
	/// Creates one item per tip, each calling OnSelect when chosen, and lays out the grid only once
	/// at the end.
	/// </summary>
	private void AddHelpItem(HelpTipTopInfo data,UIGrid grid)
	{
		List<HelpTipInfo> content = data.GetContent();
		foreach(HelpTipInfo info in content)
		{
			HelpItemController.Create(info,new OnHelpHandler(OnSelect),grid.gameObject);
		}
		grid.Reposition();	
	}
	

	// content is message title ;
	// val is message content
	private void AddHelpTipItem(string content,string val)
	{
		HelpTipItemController.Create(content,val,uiTable.gameObject);
	}
}
