/*
 * Builds the sailor token panel from a prefab, makes a row for each token held by
 * SailorTokenManager, and turns a row's switch or exchange press into either opening
 * SailorTokenSwitchController or sending an exchange request over the socket. Init and OnResume
 * both reload the manager's token states before RefreshList, so rows reflect the current ship.
 * OnSelectItem sets currentItem_, which OnSwitchItem, RequestReward and OnReceiveRewardSuccess
 * then read, so those steps must follow a selection. A successful exchange recruits the returned
 * sailor, clears the selection and rebuilds the list.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class SailorTokenController : UIRootComponent
{
	private const string GUI_PATH = "GUI/Sailor/SailorTokenPanel";

	public Transform titleTrans;
	public UIGrid uiGrid;
	public Transform closeTrans;

	/// <summary>
	/// Rows currently shown under uiGrid; RefreshList ends and forgets them before making new ones.
	/// </summary>
	private List<SailorTokenItemController> tokenItems_;

	private SailorTokenItemController currentItem_;
	/// <summary>
	/// First row after sorting, used by OnExchangeTopItem; stays null when there are no tokens.
	/// </summary>
	private SailorTokenItemController topItem_;

	/// <summary>
	/// Wraps a delegate as Boo.Lang.ICallable so row buttons and socket replies can call back into
	/// this panel.
	/// </summary>
	private class CallableAdapter : Boo.Lang.ICallable
	{
		private readonly Func<object[], object> call_;

		public CallableAdapter(Func<object[], object> call)
		{
			call_ = call;
		}

		public object Call(object[] args)
		{
			return call_(args);
		}
	}

	public SailorTokenController()
	{
		tokenItems_ = new List<SailorTokenItemController>();
	}

	static public SailorTokenController Create()
	{
		GameObject guiPrefab = Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		SailorTokenController guiScripit = guiPrefab.GetComponent(typeof(SailorTokenController)) as SailorTokenController;
		guiScripit.Init();
		return guiScripit;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_token_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);

		// ReLoad recomputes each token's sailor, state and texts before the rows read them.
		SailorTokenManager.GetInstance().ReLoad();
		RefreshList();
	}

	public override void OnResume()
	{
		base.OnResume();

		SailorTokenManager.GetInstance().ReLoad();
		RefreshList();
	}

	void RefreshList()
	{
		// Each existing row is ended before the list is cleared and rebuilt from the manager's
		// current tokens.
		foreach (SailorTokenItemController tokenItem in tokenItems_)
		{
			tokenItem.End();
		}
		tokenItems_.Clear();
		topItem_ = null;
		List<SailorTokenInfo> datas = SailorTokenManager.GetInstance().GetTokens();
		// CompareTo puts finished tokens first, then larger counts first, so topItem_ is the
		// finished token with the highest count when any token is finished.
		datas.Sort();
		foreach (SailorTokenInfo data in datas)
		{
			// The row calls back with args[0] as the row itself and args[1] as true for switch or
			// false for exchange.
			SailorTokenItemController propItem = SailorTokenItemController.Create(data, new CallableAdapter(delegate(object[] args) {
				OnSelectItem((SailorTokenItemController)args[0], (bool)args[1]);
				return null;
			}), uiGrid.gameObject);
			tokenItems_.Add(propItem);
			if (topItem_ == null)
				topItem_ = propItem;
		}
		uiGrid.Reposition();
	}

	/// <summary>
	/// Acts on the first sorted row; with an empty list there is nothing to act on.
	/// </summary>
	public virtual void OnExchangeTopItem()
	{
		if (topItem_ != null)
			OnSelectItem(topItem_, false);
	}

	/// <summary>
	/// Stores the row for the later steps; true opens the switch dialog, false requests the
	/// exchange.
	/// </summary>
	void OnSelectItem(SailorTokenItemController target, bool isSwitch)
	{
		SailorTokenInfo tokenInfo = target.GetItem();
		currentItem_ = target;
		if (isSwitch) OnSwitchItem();
		else RequestReward();
	}

	public virtual void OnSwitchItem()
	{
		SailorTokenSwitchController.Create(currentItem_.GetItem());
	}

	public virtual void RequestReward()
	{
		// A tip is shown instead of a request only when the sailor is not already on the ship and
		// the ship cannot employ more; if the sailor is on board, the request is still sent.
		if (!currentItem_.GetItem().HasSailor() && !PlayerInfo.GetInstance().GetCurShip().CanEmploy()){
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_no_living_room"));
		}
		else{
			// The reply handler gets the JSON response as args[0]; the token id is sent in the
			// "id" field.
			SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_EXCHANGE_SAILOR_TOKEN, new CallableAdapter(delegate(object[] args) {
				OnReceiveRewardSuccess((JsonValue)args[0]);
				return null;
			}));
			command.AddField("id", currentItem_.GetItem().GetID());
			SocketManager.GetInstance().Send(command);
		}
	}

	public virtual void OnReceiveRewardSuccess(JsonValue jsonData)
	{
		// Currency changes in the reply are applied first, then the sailor in its "sailor" field
		// is built and recruited.
		NetUtility.ProcessCurrency(jsonData, true);

		SailorTokenInfo tokenInfo = currentItem_.GetItem();
		SailorInfo sailor = new SailorInfo();
		sailor.Init(jsonData.Get("sailor"));
		SailorManager.GetInstance().RecruitSailor(sailor);
		WeakTipManager.GetInstance().AddTipMessage(LanguageManager.GetInstance().GetText("dialog_exchange_token_sailor_notify"));

		// The selection is cleared and token states recomputed, since the recruited sailor can
		// turn its token to Finish.
		currentItem_ = null;

		SailorTokenManager.GetInstance().ReLoad();
		RefreshList();
	}

	public virtual void OnClose()
	{
		End();
	}
}
