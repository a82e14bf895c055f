/*
 * Lists the sailors held in prison and lets the player recruit or free them one at a time, or free
 * them all. Init sets the labels and sends a signed load request. The reply is stored in
 * SailorManager, and RefreshSailors rebuilds one row per stored sailor, each wired to
 * OnSelectItem. Selecting a row records it in currentItem_ and opens a detail panel whose buttons
 * route back to OnRecruitSailor and OnFreeSailor; their server replies remove that row. Every
 * request reuses loadCommand_, and RefreshCapacity keeps the count label, slider and empty-list
 * panel in step with sailorItems_.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

[Serializable]
public class PrisonController : UIRootComponent
{
	public Transform titleTrans;
	public UIGrid uiGrid;
	public Transform closeTrans;
	public Transform extendTrans;
	public Transform capacityTxt;
	public UISlider capacityProgress;

	protected List<PrisonListItemController> sailorItems_;
	private PrisonListItemController currentItem_;
	private SocketNetCommand loadCommand_;

	static string LIST_PATH = "GUI/Sailor/PrisonPanel";

	public static PrisonController Create()
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(LIST_PATH));
		PrisonController item_controller;
		item_controller = (PrisonController)go.GetComponent(typeof(PrisonController));

		item_controller.Init();
		return item_controller;
	}

	public PrisonController()
	{
		// The list is created here so that RefreshSailors and RefreshCapacity can use it before
		// any server reply arrives.
		sailorItems_ = new List<PrisonListItemController>();
	}

	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_prison_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_free_all"), extendTrans);

		RequestSailors();
    }

	public override void PostStart()
	{
		ResetShineAnchor();
	}

	private void RequestSailors()
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_LOAD_PRISON_SAILORS, 
			new CallBackWithParamDelegate(0f, OnLoadSailorsSuccess), 
			new CallBackWithParamDelegate(0f, OnLoadSailorsFail)
			);
		// Of the requests in this class, only the load request calls UseSign.
		loadCommand_.UseSign();
		SocketManager.GetInstance().Send(loadCommand_);
	}

	private void OnLoadSailorsSuccess(JsonValue jsonData)
	{
		SailorManager.GetInstance().SetPrisonSailors(jsonData.Get("sailors"));
		RefreshSailors();
	}

	private void OnLoadSailorsFail(JsonValue jsonData)
	{
		// A network-level error closes the whole panel. Any other failure code still redraws the
		// list from whatever SailorManager already holds.
		int sc = jsonData.Get("sc").GetInt();

		if (sc == NetStatusCode.NET_ERROR)
		{
			End();
			return;
		}
		RefreshSailors();
	}

	private void RefreshSailors()
	{
		// Old rows are ended and the list is cleared before rebuilding, so repeated refreshes do
		// not duplicate rows.
		foreach (PrisonListItemController sailorItem in sailorItems_)
			sailorItem.End();
		sailorItems_.Clear();

		List<SailorInfo> sailors = SailorManager.GetInstance().GetPrisonSailors();
		PrisonListItemController sailorItemController;
		foreach (SailorInfo sailor in sailors)
		{
			sailorItemController = PrisonListItemController.Create (sailor, new HandleDataDelegate(OnSelectItem), uiGrid.gameObject);
			sailorItems_.Add(sailorItemController);
		}
		uiGrid.Reposition();
		
		RefreshCapacity();
	}

	public virtual void OnFreeAll()
	{
		VoidDelegate onConfirm;
		onConfirm = new VoidDelegate(OnFreeAllConfirm);
		UIConfirmController.CreateWithText(onConfirm, null, LanguageManager.GetInstance().GetText("dialog_prison_free_all_notify"));
	}

	private void OnFreeAllConfirm()
	{
		// With no rows shown, the free-all request is not sent.
		if (sailorItems_.Count <= 0)
			return;
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_FRELL_ALL_JAIL, 
			new CallBackWithParamDelegate(0f, OnFreeAllConfirmSuccess)
			);
		SocketManager.GetInstance().Send(loadCommand_);
	}

	private void OnFreeAllConfirmSuccess(JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData, true);
		// After the server accepts, low-star sailors are removed locally instead of reloading from
		// the server, and the list is rebuilt from the sailors that remain.
		SailorManager.GetInstance().RemoveLowStarSailors();
		RefreshSailors();
		RefreshCapacity();
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Free);
	}

	public virtual void OnClose()
	{
		// Clears the living-cabin recruit flag that SailorListController sets when its empty slot
		// is tapped, so later recruits from here do not send sailorCabinId.
		SessionManager.GetInstance().SetLivingCabinRecruit(false);
		End();
	}

	public virtual void OnRecruitFirst()
	{
		OnSelectItem(sailorItems_[0]);
	}

	public virtual void OnSelectItem(PrisonListItemController item)
	{
		currentItem_ = item;
		GameObject sailorInfoPanel = PrisonSailorDetailController.Create(currentItem_.GetSailor(), new VoidDelegate(OnRecruitSailor), new VoidDelegate(OnFreeSailor)).gameObject;

		// During the guide, the detail panel is also pushed onto the navigator; otherwise it is
		// only created.
		if (GuideManager.GetInstance().IsWorking())
			NavigatorManager.GetInstance().PushUI(sailorInfoPanel);
	}

	public virtual void OnRecruitSailor()
	{
		// Checks run in order: first living room via CanEmploy, then the sailor's coin cost.
		// Either failure shows a short tip and sends nothing.
		if (!PlayerInfo.GetInstance().GetCurShip().CanEmploy())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_no_living_room"));
			return;
		}
		if (!PlayerInfo.GetInstance().IsCoinEnough(currentItem_.GetSailor().GetCostCoin()))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
			return;
		}

		RequestRecruit();
	}

	public virtual void OnCancelRequest()
	{
		Debug.Log("cancel request");
	}

	public virtual void RequestRecruit()
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_RECRUIT_PRISON_SAILOR, 
		                                    new CallBackWithParamDelegate(0f, OnRecruitSuccess), 
		                                    new CallBackWithParamDelegate(0f, OnFail)
		                                    );
		loadCommand_.AddField("id", currentItem_.GetSailor().GetID());
		loadCommand_.AddField("type", 1);
		// sailorCabinId is added only while the living-cabin recruit flag is set, and its value is
		// always 0.
		if (SessionManager.GetInstance().IsLivingCabinRecruit())
			loadCommand_.AddField("sailorCabinId", 0);
		
		SocketManager.GetInstance().Send(loadCommand_);
	}

	private void OnRecruitSuccess(JsonValue jsonData)
	{
		// Currency from the reply is applied first. The new crew member is then built from the
		// reply's sailor object and added to the crew, and the old prison entry is removed before
		// its row is deleted.
		NetUtility.ProcessCurrency(jsonData, true);

		SailorInfo sailorInfo = new SailorInfo();
		sailorInfo.Init(jsonData.Get("sailor"));
		SailorManager.GetInstance().RecruitSailor(sailorInfo);
		SailorManager.GetInstance().RemovePrisonSailor(currentItem_.GetSailor());
		
		DeleteItem(currentItem_);
		currentItem_ = null;
	}

	public virtual void OnFreeSailor()
	{
		OnFreeSailorRequest();
	}

	public virtual void OnFreeSailorRequest()
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_FREE_SAILOR, 
			new CallBackWithParamDelegate(0f, OnFreeSuccess), 
			new CallBackWithParamDelegate(0f, OnFail)
			);
		loadCommand_.AddField("id", currentItem_.GetSailor().GetID());

		SocketManager.GetInstance().Send(loadCommand_);
	}

	private void OnFreeSuccess(JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData, true);

		SailorManager.GetInstance().RemovePrisonSailor(currentItem_.GetSailor());
		DeleteItem(currentItem_);
		currentItem_ = null;

		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.Free);
	}

	private void OnFail(JsonValue jsonData)
	{
		// A failed recruit or free only forgets the selection; the row stays in the list.
		currentItem_ = null;
	}

	private void DeleteItem(PrisonListItemController item)
	{
		sailorItems_.Remove(currentItem_);
		currentItem_.End();
		uiGrid.Reposition();
		RefreshCapacity();
	}

	private void RefreshCapacity()
	{
		// The label reads count/capacity; for example, 3 rows and a capacity of 10 give "3/10".
		NGUIUtility.SetLabelText(Boo.Lang.Runtime.RuntimeServices.op_Addition(Boo.Lang.Runtime.RuntimeServices.op_Addition(sailorItems_.Count, "/"), PlayerInfo.GetInstance().GetJailCapacity()), capacityTxt);

		// The slider gets count divided by capacity (0.3 in that example), or 0 when capacity is 0
		// or less, which avoids dividing by zero.
		capacityProgress.sliderValue = PlayerInfo.GetInstance().GetJailCapacity() > 0 ? UnityScript.Lang.UnityBuiltins.parseFloat(sailorItems_.Count) / UnityScript.Lang.UnityBuiltins.parseFloat(PlayerInfo.GetInstance().GetJailCapacity()) : 0;
		DetectDragPanelMove();
		RefreshDataPanel();
	}

	private void RefreshDataPanel()
	{
		// With no rows left, the no-data panel is shown; otherwise it is removed.
		if (sailorItems_.Count == 0)
			AddNoDataPanel();
		else
			RemoveNoDataPanel();
	}
}
