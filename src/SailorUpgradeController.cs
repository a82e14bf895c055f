/*
 * Drives the sailor upgrade tab. It lists the current ship's sailors, shows the selected sailor's
 * details and experience, and spends small or large experience books to raise that sailor's
 * experience, or money when none are left. A list item's callback sets currentItem_, which the
 * upgrade checks, the request builders and the reply handler all read. Each upgrade sends
 * ON_UPGRADE_SAILOR over the socket. OnUpgradeSuccess then applies the returned experience locally
 * and refreshes the row, details, currency and book counts.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
	
[Serializable]
public class SailorUpgradeController : TabItemController
{
	private const string GUI_PATH = "GUI/Sailor/SailorUpgradePanel";
	private const string MONEY_NOTIFY_KEY = "SailorUpgrade";
	private const string LABEL_FORMAT = "{0}: {1}"; 
	
	private const int SMALL_BOOK = 1; 
	private const int LARGE_BOOK = 3; 
	
	public Transform sailorIconTrans;
	public Transform sailorNameTrans;
	public Transform militaryTrans;
	public Transform dreamWorkLabelTrans;
	public Transform dreamWorkTrans;
	public Transform levelTrans;
	public Transform expTrans;
	public UISlider expProgress;
	
	public Transform smallBookTrans;
	public Transform largeBookTrans;
	
	public UIGrid uiGrid;
	public GameObject headShadowObj;
	
	protected List<SailorUpgradeListItemController> sailorItems_ = new List<SailorUpgradeListItemController>();
	
	private SailorUpgradeListItemController currentItem_;
	/// <summary>
	/// Book type of the pending request: SMALL_BOOK or LARGE_BOOK, or 0 when none is chosen.
	/// MoneyUpgrade reads it after the confirm box closes, because that callback gets no arguments.
	/// </summary>
	private int currentBookType_;
		
	/// <summary>
	/// Holds the most recent upgrade command; each request replaces it.
	/// </summary>
	private SocketNetCommand loadCommand_;
	
	public static SailorUpgradeController Create ()
	{
		// The prefab at GUI_PATH must carry a SailorUpgradeController component for this cast to
		// succeed.
		GameObject root = (GameObject)GameObject.Instantiate (Resources.Load (GUI_PATH));
		SailorUpgradeController ctrl = (SailorUpgradeController)root.GetComponent (typeof(SailorUpgradeController));
		ctrl.Init();
		return ctrl;
	}
	
	public virtual void Init ()
	{	
		RefreshBooks();
	}
	
	public override void ActiveTab ()
	{
		NGUITools.SetActive (gameObject, true);
		// Activation drops the selection and blanks the detail view, then empties the list;
		// NextFrame fills it again.
		currentItem_ = null;
		ReSelectSailor();
		currentBookType_ = 0;
		
		ResetShineAnchor();
		
		ClearSailors();
		
		base.ActiveTab ();
	}
	
	public override void NextFrame ()
	{
		base.NextFrame ();
		RefreshSailors();
	}
	
	public override void NextSecFrame ()
	{
		DetectDragPanelMove ();
	}
	
	public override void InActiveTab ()
	{
		base.InActiveTab ();
		NGUITools.SetActive (gameObject, false);
	}
	
	private void ClearSailors ()
	{
		// Each item gets End before the list forgets it, so old rows are not left alongside the
		// ones RefreshSailors creates.
		foreach (SailorUpgradeListItemController sailorItem in sailorItems_) {
			sailorItem.End();
		}
		sailorItems_.Clear();
	}
	
	private void RefreshSailors ()
	{
		List<SailorInfo> sailors = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		
		foreach (SailorInfo sailor in sailors) {
			// Every row gets a callback to SelectItem, so a row's callback makes that row the
			// current item.
			SailorUpgradeListItemController item = SailorUpgradeListItemController.Create(sailor, CallableAdapter.Create<SailorUpgradeListItemController>(SelectItem), uiGrid.gameObject);
			sailorItems_.Add(item);
		}
		// Reposition lays out the grid once, after all rows are added.
		uiGrid.Reposition();
	}
	
	private void SelectItem ( SailorUpgradeListItemController item )
	{
		// Only one row is highlighted at a time: the old selection is cleared before the new one
		// is set.
		if (currentItem_ != null) {
			currentItem_.SetSelect(false);
		}
		currentItem_ = item;
		currentItem_.SetSelect(true);
		ReSelectSailor();
	}
	
	public virtual void OnSelectFirst ()
	{
		// Expects RefreshSailors to have filled sailorItems_; index 0 is the first sailor of the
		// ship's list.
		SelectItem(sailorItems_[0] as SailorUpgradeListItemController);
	}
	
	public virtual void OnUpgradeA ()
	{		
		if (UpgradeCondition(GlobalConfigManager.FirstBookTypeExp)) {
			
			// With no small books left, the player is asked to pay FirstBookTypeMoneyNum instead;
			// otherwise a book is used directly. OnUpgradeC does the same with large books and
			// ThirdBookTypeMoneyNum.
			if (PlayerInfo.GetInstance().GetSmallExpBook() <= 0) {
				MoneyUpgradeConfirm(GlobalConfigManager.FirstBookTypeMoneyNum, SMALL_BOOK);
			} else {
				Upgrade(SMALL_BOOK);
			}
		}
	}
	
	public virtual void OnUpgradeC ()
	{
		if (UpgradeCondition(GlobalConfigManager.ThirdBookTypeExp)) {
			
			if (PlayerInfo.GetInstance().GetLargeExpBook() <= 0) {
				MoneyUpgradeConfirm(GlobalConfigManager.ThirdBookTypeMoneyNum, LARGE_BOOK);
			} else {
				Upgrade(LARGE_BOOK);
			}
		} 
	}
	
	private bool UpgradeCondition(int exp)
	{
		// The checks run in order and the first failure shows its tip: no selection, sailor at max
		// level, then the level gate.
		if (currentItem_ == null) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_select_sailor"));
			return false;
		}
		
		if (currentItem_.GetSailor().IsMaxLevel()) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_upgrade_sailor_max_level"));
			return false;
		}
		
		// The level gate blocks only when both conditions hold: the sailor's level is at or above
		// the player's, and IsSailorUpgrade returns true for this exp. A level 10 sailor with a
		// level 12 player always passes.
		if (currentItem_.GetSailor().GetLevel()>=PlayerInfo.GetInstance().GetLevel() 
	        && SailorManager.GetInstance().IsSailorUpgrade(currentItem_.GetSailor(), exp))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_player_level"));
			return false;
		}
		return true;
	}
	
	private void MoneyUpgradeConfirm( int money, int type )
	{
		currentBookType_ = type;
		// The money amount is formatted into the localized prompt; MoneyUpgrade runs only if the
		// player confirms.
		UIMoneyConfirmController.Create (MONEY_NOTIFY_KEY, CallableAdapter.Create(MoneyUpgrade), null, string.Format(LanguageManager.GetInstance().GetText("dialog_upgrade_sailor_no_book_notify"), money) );	
	}
	
	private void MoneyUpgrade( )
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_UPGRADE_SAILOR, CallableAdapter.Create<JsonValue>(OnUpgradeSuccess));
		
		JsonValue jsons = new JsonValue ();
		jsons.Add ("id", currentItem_.GetSailor().GetID ());
		// SMALL_BOOK sends type 100 and any other book type sends 101. useMoney is added only on
		// this path; Upgrade sends the same fields without it.
		jsons.Add ("type", currentBookType_ == SMALL_BOOK ? 100 : 101);
		jsons.Add ("useMoney", 1);
		
		loadCommand_.SetField (jsons);
		SocketManager.GetInstance ().Send (loadCommand_);
	}
	
	private void Upgrade( int type )
	{
		currentBookType_ = type;
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_UPGRADE_SAILOR, CallableAdapter.Create<JsonValue>(OnUpgradeSuccess));
		
		JsonValue jsons = new JsonValue ();
		jsons.Add ("id", currentItem_.GetSailor().GetID ());
		jsons.Add ("type", currentBookType_ == SMALL_BOOK ? 100 : 101);
		
		loadCommand_.SetField (jsons);
		SocketManager.GetInstance ().Send (loadCommand_);
	}
	
	public virtual void OnUpgradeSuccess (JsonValue jsonData)
	{
		int addExp = jsonData.Get("addSailorExp").GetInt();
		// The reply's addSailorExp is added to the local sailor, so the row and detail view can be
		// redrawn from local data.
		currentItem_.GetSailor().AddExp(addExp);
		currentItem_.Refresh();
		ReSelectSailor();
		WeakTipManager.GetInstance().AddTipMessage(string.Format(LanguageManager.GetInstance().GetText("dialog_upgrade_sailor_add_exp_notify"), addExp));
		// ProcessCurrency gets the whole reply; RefreshBooks then redraws the book counts from
		// PlayerInfo.
		NetUtility.ProcessCurrency(jsonData, true);
		
		RefreshBooks();
	}
	
	private void ReSelectSailor ()
	{
		// With no selection, the icon is hidden, the head shadow is shown, and every text and the
		// progress bar are blanked.
		if (currentItem_ == null) {
			NGUITools.SetActive( sailorIconTrans.gameObject, false );
			NGUITools.SetActive( headShadowObj, true );
			NGUIUtility.SetLabelText( string.Empty, sailorNameTrans );
			
			NGUIUtility.SetLabelText( string.Empty, militaryTrans );
			NGUIUtility.SetLabelText( string.Empty, dreamWorkLabelTrans );
			NGUIUtility.SetLabelText( string.Empty, dreamWorkTrans );
			NGUIUtility.SetLabelText( string.Empty, levelTrans );
			NGUIUtility.SetLabelText( string.Empty, expTrans );
			expProgress.sliderValue = 0;

		} else {
			NGUITools.SetActive( sailorIconTrans.gameObject, true );
			NGUITools.SetActive( headShadowObj, false );
			
			NGUIUtility.SetSprite( currentItem_.GetSailor().GetIconImage(), sailorIconTrans);
			NGUIUtility.SetLabelText( currentItem_.GetSailor().GetLocalName(), sailorNameTrans);
			// The quality color is indexed by the sailor's star count, so that value must be a
			// valid index into sailorQualityColors.
			NGUIUtility.SetLabelColor( ColorsFactory.GetInstance().sailorQualityColors[currentItem_.GetSailor().GetStar()], sailorNameTrans);
			
			// Progress is measured within the current level. For exp 150 with prev 100 and next
			// 300, the bar is (150-100)/(300-100) = 0.25. The float cast avoids integer division,
			// and a next exp of 0 or less gives 0 while the label shows "/Max".
			expProgress.sliderValue = currentItem_.GetSailor().GetNextExp() > 0 ? 
				( currentItem_.GetSailor().GetExp() - currentItem_.GetSailor().GetPrevExp() ) / (float)(currentItem_.GetSailor().GetNextExp() - currentItem_.GetSailor().GetPrevExp()) : 0;
			
			NGUIUtility.SetLabelText( string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("sailor_attribute_ability"),
			                                            currentItem_.GetSailor().GetMilitary()) , militaryTrans);
			NGUIUtility.SetLabelText( currentItem_.GetSailor().GetLevel().ToString(), levelTrans);
			if (currentItem_.GetSailor().GetNextExp() > 0) {
				NGUIUtility.SetLabelText( currentItem_.GetSailor().GetExp() + "/" + currentItem_.GetSailor().GetNextExp(), expTrans);
			} else {
				NGUIUtility.SetLabelText( currentItem_.GetSailor().GetExp() + "/Max", expTrans);
			}
			
			NGUIUtility.SetLabelText( LanguageManager.GetInstance().GetText("sailor_attribute_dream_work"), dreamWorkLabelTrans);
			NGUIUtility.SetLabelText( currentItem_.GetSailor().GetDreamWorkText(), dreamWorkTrans);
			NGUIUtility.SetLabelColor( ColorsFactory.GetInstance().GetDreamWorkColor(currentItem_.GetSailor().GetDreamWork()), dreamWorkTrans);
			
			if (currentItem_.GetSailor().GetDreamWork() == 99) {
				NGUIUtility.SetLabelEffect(UILabel.Effect.Outline, dreamWorkTrans);
			} else {
				NGUIUtility.SetLabelEffect(UILabel.Effect.Shadow, dreamWorkTrans);
			}

		}
	}
	
	private void RefreshBooks()
	{
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_exp_small_book"), PlayerInfo.GetInstance().GetSmallExpBook()), smallBookTrans);
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_exp_large_book"), PlayerInfo.GetInstance().GetLargeExpBook()), largeBookTrans);
	}
}
