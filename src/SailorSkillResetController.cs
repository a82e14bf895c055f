/*
 * Drives the sailor skill-reset tab: it lists the current ship's sailors, lets the player pick
 * one, asks the server for a new skill for that sailor, and on confirm saves that skill onto the
 * sailor. The selected row lives in currentItem_ and the rolled but unsaved skill in
 * currentSkillId_. ReSelectSailor clears currentSkillId_ on every selection change, so a roll
 * never carries over to another sailor. Each reset is paid for in a fixed order: a free refresh if
 * any remain, then a reset card from the knapsack, then money after a confirm dialog. ActiveTab
 * tears the sailor list down, and NextFrame rebuilds it and asks the server for the free-refresh
 * count.
 */
#pragma warning disable 109, 1591

[System.Serializable]
public class SailorSkillResetController : TabItemController
{
	[System.NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorSkillResetPanel";
	[System.NonSerialized]
	private const string MONEY_NOTIFY_KEY = "SailorSkill";
	[System.NonSerialized]
	private const string JSON_FREE_REFRESH = "freeRefresh";
	[System.NonSerialized]
	private const string JSON_SKILL_ID = "skillId";
	[System.NonSerialized]
	private const string JSON_SAILOR_ID = "sailorId";
	
	public UnityEngine.Transform resetButtonTrans;
	
	public UnityEngine.Transform enterButtonTrans;
	
	public UnityEngine.Transform resetButtonNotifyTrans;
	
	public UnityEngine.Transform resetSkillIconTrans;
	
	public UnityEngine.GameObject moneyObj;
	
	public UnityEngine.Transform moneyIconTrans;
	
	public UnityEngine.Transform sailorIconTrans;
	
	public UnityEngine.Transform sailorNameTrans;
	
	public UnityEngine.Transform sailorSkillTrans;
	
	public UnityEngine.Transform currentSkillNameTrans;
	
	public UnityEngine.Transform resetSkillNameTrans;
	
	public UIGrid uiGrid;
	
	public UnityEngine.GameObject headShadowObj;
	
	/// <summary>
	/// Row controllers in the order of the ship's sailor list; ClearSailors ends each one before
	/// emptying the list.
	/// </summary>
	protected System.Collections.Generic.List<SailorSmallListItemController> sailorItems_;
	
	/// <summary>
	/// Null means no sailor is selected; OnCurrentSkillShow, OnSkillReset and OnSave all check for
	/// this first.
	/// </summary>
	private SailorSmallListItemController currentItem_;
	
	/// <summary>
	/// Skill id returned by the last successful reset and not yet saved; a value of 0 or less means
	/// nothing is pending, and IsNotify reports true only while it is positive.
	/// </summary>
	private int currentSkillId_;
	
	/// <summary>
	/// Shared by all three requests, so it only holds the command sent most recently.
	/// </summary>
	private SocketNetCommand loadCommand_;
	
	public SailorSkillResetController() : base()
	{
		sailorItems_ = new System.Collections.Generic.List<SailorSmallListItemController>();
	}
	
	public static SailorSkillResetController Create()
	{
		UnityEngine.GameObject gameObject = (UnityEngine.GameObject)((UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(GUI_PATH))) as UnityEngine.GameObject);
		SailorSkillResetController script = (SailorSkillResetController)gameObject.GetComponent(typeof(SailorSkillResetController));
		script.Init();
		return script;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_skill_reset"), resetButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_skill_enter"), enterButtonTrans);
		currentSkillId_ = 0;
		SetResetButtonNotify();
	}
	
	public override void ActiveTab()
	{
		NGUITools.SetActive(gameObject, true);
		// The selection and the detail panel are cleared before the rows are ended, so no stale
		// row stays referenced; the rows are rebuilt a frame later in NextFrame.
		currentItem_ = (SailorSmallListItemController)null;
		ReSelectSailor();
		ResetShineAnchor();
		ClearSailors();
		base.ActiveTab();
	}
	
	public override void NextFrame()
	{
		base.NextFrame();
		RefreshSailors();
		// The answer sets PlayerInfo's free-refresh count, which decides both the button label and
		// whether the next reset is free.
		GetRefreshCountRequest();
	}
	
	public override void NextSecFrame()
	{
		DetectDragPanelMove();
	}
	
	public override void InActiveTab()
	{
		base.InActiveTab();
		NGUITools.SetActive(gameObject, false);
	}
	
	public virtual void OnCurrentSkillShow(UnityEngine.GameObject target)
	{
		if ((currentItem_ == (SailorSmallListItemController)null))
		{
			return;
		}
		SkillUtility.ShowSkill(currentItem_.GetSailor().GetSkillId());
	}
	
	public virtual void OnResetSkillShow(UnityEngine.GameObject target)
	{
		if ((currentSkillId_ <= 0))
		{
			return;
		}
		SkillUtility.ShowSkill(currentSkillId_);
	}
	
	private void ClearSailors()
	{
		{
			System.Collections.IEnumerator enumerator = Boo.Lang.Runtime.RuntimeServices.GetEnumerator(sailorItems_);
			while (Boo.Lang.Runtime.RuntimeServices.ToBool(enumerator.MoveNext()))
			{
				SailorSmallListItemController item = (SailorSmallListItemController)((SailorSmallListItemController)enumerator.Current);
				// Each row is ended before the list is cleared, so rows from an earlier activation
				// are not left under the grid.
				item.End();
			}
		}
		sailorItems_.Clear();
	}
	
	private void RefreshSailors()
	{
		System.Collections.Generic.List<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		{
			System.Collections.IEnumerator enumerator = Boo.Lang.Runtime.RuntimeServices.GetEnumerator(sailors);
			while (Boo.Lang.Runtime.RuntimeServices.ToBool(enumerator.MoveNext()))
			{
				SailorInfo sailor = (SailorInfo)((SailorInfo)enumerator.Current);
				// Each row is parented under the grid and calls SelectItem when it is picked;
				// Reposition runs once, after every row has been added.
				SailorSmallListItemController item = SailorSmallListItemController.Create(sailor, new ActionCallable<SailorSmallListItemController>(this.SelectItem), uiGrid.gameObject);
				sailorItems_.Add(item);
			}
		}
		uiGrid.Reposition();
	}
	
	private void SelectItem(SailorSmallListItemController item)
	{
		if ((currentItem_ != (SailorSmallListItemController)null))
		{
			// Only the previous row loses its highlight, so at most one row is highlighted at a
			// time.
			currentItem_.SetSelect(false);
		}
		currentItem_ = item;
		currentItem_.SetSelect(true);
		// ReSelectSailor redraws the panel and drops any pending roll, so a skill rolled for one
		// sailor cannot be saved onto another.
		ReSelectSailor();
	}
	
	public virtual void OnSelectFirst()
	{
		// Needs at least one row; with an empty list the indexer throws.
		SelectItem(sailorItems_[0]);
	}
	
	private void GetRefreshCountRequest()
	{
		loadCommand_ = new SocketNetCommand(((short)1102), new ActionCallable(this.GetRefreshCountSuccess), new ActionCallable(this.GetRefreshCountFail));
		SocketManager.GetInstance().Send(loadCommand_);
	}
	
	private void GetRefreshCountSuccess(JsonValue jsonData)
	{
		PlayerInfo.GetInstance().SetRefreshSkillTimes(jsonData.Get(JSON_FREE_REFRESH).GetInt());
		SetResetButtonNotify();
	}
	
	private void GetRefreshCountFail(JsonValue jsonData)
	{
	}
	
	public virtual void OnSkillReset()
	{
		if ((currentItem_ == (SailorSmallListItemController)null))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_select_sailor"));
		}
		else
		{
			// Example: with 0 free refreshes and no card, the money path runs; with 2 free
			// refreshes, or with 0 but a card, the request goes out at once, and ResetSkillRequest
			// decides whether to send the card flag.
			if (((PlayerInfo.GetInstance().GetRefreshSkillTimes() <= 0) && !KnapsackManager.GetInstance().HasItem(KnapsackType.SkillResetCard)))
			{
				if ((!PlayerInfo.GetInstance().IsMoneyEnough(GlobalConfigManager.RefreshSailorSkillMoneyNum)))
				{
					WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
				}
				else
				{
					// The request is only sent if the player accepts the dialog; the dialog text
					// is filled in with the money amount.
					UIMoneyConfirmController.Create(MONEY_NOTIFY_KEY, new ActionCallable(this.ResetSkillRequest), null, System.String.Format(LanguageManager.GetInstance().GetText("dialog_skill_reset_notify"), GlobalConfigManager.RefreshSailorSkillMoneyNum));
				}
			}
			else
			{
				ResetSkillRequest();
			}
		}
	}
	
	private void ResetSkillRequest()
	{
		loadCommand_ = new SocketNetCommand(((short)1103), new ActionCallable(this.ResetSkillSuccess), new ActionCallable(this.ResetSkillFail));
		loadCommand_.AddField(JSON_SAILOR_ID, currentItem_.GetSailor().GetID());
		// This is the same test SetResetButtonNotify uses, so the card is only sent once the free
		// refreshes are used up.
		if (((PlayerInfo.GetInstance().GetRefreshSkillTimes() <= 0) && KnapsackManager.GetInstance().HasItem(KnapsackType.SkillResetCard)))
		{
			loadCommand_.AddField("card", 1);
		}
		SocketManager.GetInstance().Send(loadCommand_);
	}
	
	private void ResetSkillSuccess(JsonValue jsonData)
	{
		// The response is applied to the player's currency before the skill fields are read.
		NetUtility.ProcessCurrency(jsonData, true);
		currentSkillId_ = jsonData.Get(JSON_SKILL_ID).GetInt();
		// The server's free-refresh count replaces the local one instead of the local value being
		// decremented.
		PlayerInfo.GetInstance().SetRefreshSkillTimes(jsonData.Get(JSON_FREE_REFRESH).GetInt());
		SetResetSkillDetail();
		SetResetButtonNotify();
	}
	
	private void ResetSkillFail(JsonValue jsonData)
	{
		// A failed reset only redraws the cost display; currentSkillId_ keeps its earlier value.
		SetResetButtonNotify();
	}
	
	public virtual void OnSave()
	{
		if ((currentItem_ == (SailorSmallListItemController)null))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_select_sailor"));
		}
		else
		{
			// Saving needs a skill that was rolled for the current selection.
			if ((currentSkillId_ <= 0))
			{
				WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_skill_reset_no_request_save"));
			}
			else
			{
				EnterResetSkillRequest();
			}
		}
	}
	
	private void EnterResetSkillRequest()
	{
		loadCommand_ = new SocketNetCommand(((short)1104), new ActionCallable(this.EnterResetSkillSuccess), new ActionCallable(this.EnterResetSkillFail));
		loadCommand_.AddField(JSON_SAILOR_ID, currentItem_.GetSailor().GetID());
		loadCommand_.AddField(JSON_SKILL_ID, currentSkillId_);
		SocketManager.GetInstance().Send(loadCommand_);
	}
	
	private void EnterResetSkillSuccess(JsonValue jsonData)
	{
		// The local sailor is updated only after the server accepts; ReSelectSailor then shows the
		// new skill as current and sets currentSkillId_ to 0, so the same roll cannot be saved
		// twice.
		currentItem_.GetSailor().SetSkillId(currentSkillId_);
		currentItem_.Refresh();
		ReSelectSailor();
	}
	
	private void EnterResetSkillFail(JsonValue jsonData)
	{
	}
	
	private void SetResetButtonNotify()
	{
		// A free refresh hides the cost display; otherwise the cost icon shows a reset card if one
		// is owned and money if not, and the label is cleared.
		if (PlayerInfo.GetInstance().GetRefreshSkillTimes() > 0)
		{
			NGUITools.SetActive(moneyObj, false);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_free"), resetButtonNotifyTrans);
		}
		else
		{
			NGUITools.SetActive(moneyObj, true);
			if (KnapsackManager.GetInstance().HasItem(KnapsackType.SkillResetCard))
			{
				NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.SkillResetCard), moneyIconTrans);
			}
			else
			{
				NGUIUtility.SetSprite(KnapsackManager.GetInstance().GetIcon(KnapsackType.Money), moneyIconTrans);
			}
			NGUIUtility.SetLabelText(System.String.Empty, resetButtonNotifyTrans);
		}
	}
	
	private void SetResetSkillDetail()
	{
		// When no skill is pending, the icon comes from GetSkillImageName(0) and the name label is
		// left empty.
		NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(currentSkillId_), resetSkillIconTrans);
		if ((currentSkillId_ <= 0))
		{
			NGUIUtility.SetLabelText(System.String.Empty, resetSkillNameTrans);
		}
		else
		{
			SkillInfo skillInfo = SkillUtility.GetSkillDefault(currentSkillId_);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(skillInfo.GetName()), resetSkillNameTrans);
		}
	}
	
	private void ReSelectSailor()
	{
		if ((currentItem_ == (SailorSmallListItemController)null))
		{
			// With no selection, a placeholder shadow replaces the portrait and the skill icon
			// falls back to the id-0 image.
			NGUITools.SetActive(sailorIconTrans.gameObject, false);
			NGUITools.SetActive(headShadowObj, true);
			NGUIUtility.SetLabelText(System.String.Empty, sailorNameTrans);
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(0), sailorSkillTrans);
			NGUIUtility.SetLabelText(System.String.Empty, currentSkillNameTrans);
		}
		else
		{
			NGUITools.SetActive(sailorIconTrans.gameObject, true);
			NGUITools.SetActive(headShadowObj, false);
			NGUIUtility.SetSprite(currentItem_.GetSailor().GetIconImage(), sailorIconTrans);
			NGUIUtility.SetLabelText(currentItem_.GetSailor().GetLocalName(), sailorNameTrans);
			((UILabel)((UILabel)sailorNameTrans.GetComponent(typeof(UILabel)))).color = ColorsFactory.GetInstance().sailorQualityColors[currentItem_.GetSailor().GetStar()];
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(currentItem_.GetSailor().GetSkillId()), sailorSkillTrans);
			SkillInfo skillInfo = SkillUtility.GetSkillDefault(currentItem_.GetSailor().GetSkillId());
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText(skillInfo.GetName()), currentSkillNameTrans);
		}
		// Every redraw of the sailor drops the pending roll, so the reset side always starts out
		// empty after a selection change.
		currentSkillId_ = 0;
		SetResetSkillDetail();
	}
	
	public override bool IsNotify()
	{
		return IsRefreshedSkill();
	}
	
	public virtual bool IsRefreshedSkill()
	{
		return (currentSkillId_ > 0);
	}
}
