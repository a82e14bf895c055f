/*
 * Training tab for the sailors on the current ship. Training is two-step: pressing Train asks the
 * server to roll a single stat bonus, which is shown as a pending "+value". Pressing the same
 * button again, now labelled Save, commits that bonus, while Give Up discards it. isTrain_ records
 * whether a roll is pending and so decides what OnTrain sends. isLock_ blocks a second request
 * while one is in flight; each reply handler and each failed local check clears it. ActiveTab
 * clears the selection and the rows, NextFrame rebuilds the rows, and SelectItem, OnGiveUp and
 * ReSelectSailor redraw the detail panel from currentItem_.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SailorTrainController : TabItemController
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorTrainPanel";

	/// <summary>
	/// Adds a trailing colon and space to an attribute name.
	/// </summary>
	[NonSerialized]
	private const string LABEL_FORMAT = "{0}: ";

	/// <summary>
	/// Current bonus followed by the rolled amount inside NGUI color markup, for example "12 +5".
	/// </summary>
	[NonSerialized]
	private const string ADD_FORMAT = "{0} [8cc763]+{1}[-]";

	/// <summary>
	/// Renders two numbers as "a/b", for example used/max train count or required/owned tokens.
	/// </summary>
	[NonSerialized]
	private const string NUM_FORMAT = "{0}/{1}";

	[NonSerialized]
	private const int LIMIT_STAR = 4;

	public Transform giveUpLabelTrans;

	public Transform trainLabelTrans;

	public UIGrid uiGrid;

	public GameObject headShadowObj;

	public Transform tipLableTrans;

	public Transform sailorIconTrans;

	public Transform sailorNameTrans;

	public Transform levelTrans;

	public Transform hpLabelTrans;

	public Transform hpTrans;

	public Transform attackLabelTrans;

	public Transform attackTrans;

	public Transform armorLabelTrans;

	public Transform armorTrans;

	public Transform motionLabelTrans;

	public Transform motionTrans;

	public Transform criLabelTrans;

	public Transform criTrans;

	public Transform tenacityLabelTrans;

	public Transform tenacityTrans;

	public Transform hitLabelTrans;

	public Transform hitTrans;

	public Transform dodgeLabelTrans;

	public Transform dodgeTrans;

	public Transform trainCountLabelTrans;

	public Transform trainCountTrans;

	public Transform consumeLabelTrans;

	public Transform consumeTrans;

	public Transform tokenIconTrans;

	public GameObject tokenIconObj;

	/// <summary>
	/// Rows built by RefreshSailors and ended by ClearSailors.
	/// </summary>
	protected List<SailorTrainListItemController> sailorItems_;

	private SailorTrainListItemController currentItem_;

	private SocketNetCommand loadCommand_;

	/// <summary>
	/// True from a successful roll until it is saved or given up; while true, OnTrain sends a save
	/// request instead of a roll.
	/// </summary>
	private bool isTrain_;

	/// <summary>
	/// Pending rolled stat and amount; it is set only when the roll reply has a positive value and
	/// is cleared by OnGiveUp.
	/// </summary>
	private BattlePropInfo trainBattle_;

	/// <summary>
	/// Maps stat keys to their value labels; the keys must match the GlobalConfig.BattleProps
	/// entries, or the indexer in TrainRequestSuccess throws.
	/// </summary>
	private Dictionary<string, Transform> battleTransDic_;

	/// <summary>
	/// Set by OnTrain and cleared by every reply handler, so repeated presses cannot send
	/// overlapping requests.
	/// </summary>
	private bool isLock_;

	public SailorTrainController()
	{
		sailorItems_ = new List<SailorTrainListItemController>();
		battleTransDic_ = new Dictionary<string, Transform>();
	}

	public static SailorTrainController Create()
	{
		GameObject gameObject = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH));
		SailorTrainController sailorTrainController = (SailorTrainController)gameObject.GetComponent(typeof(SailorTrainController));
		sailorTrainController.Init();
		return sailorTrainController;
	}

	/// <summary>
	/// Runs once through Create; a second call would throw, because Dictionary.Add rejects
	/// duplicate keys.
	/// </summary>
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hp")), hpLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_armor")), armorLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_motion")), motionLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_attack")), attackLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hit")), hitLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_dodge")), dodgeLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_crit")), criLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_tenacity")), tenacityLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_give_up"), giveUpLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_train_consume_tip_notify"), tipLableTrans);
		battleTransDic_.Add("hp", hpTrans);
		battleTransDic_.Add("attack", attackTrans);
		battleTransDic_.Add("armor", armorTrans);
		battleTransDic_.Add("motion", motionTrans);
		battleTransDic_.Add("crit", criTrans);
		battleTransDic_.Add("tenacity", tenacityTrans);
		battleTransDic_.Add("hit", hitTrans);
		battleTransDic_.Add("dodge", dodgeTrans);
	}

	/// <summary>
	/// currentItem_ is cleared before OnGiveUp, so the detail panel shows its empty state. The old
	/// rows are ended here, and RefreshSailors rebuilds them in NextFrame.
	/// </summary>
	public override void ActiveTab()
	{
		SailorTrainController sailorTrainController = this;
		NGUITools.SetActive(gameObject, true);
		currentItem_ = null;
		OnGiveUp();
		SailorTokenManager.GetInstance().ReLoad();
		ResetShineAnchor();
		sailorTrainController.ClearSailors();
		base.ActiveTab();
	}

	public override void NextFrame()
	{
		SailorTrainController sailorTrainController = this;
		base.NextFrame();
		sailorTrainController.RefreshSailors();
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

	/// <summary>
	/// Drops any unsaved roll, resets the button to Train, releases the lock and redraws the panel.
	/// Redrawing replaces any "+value" label with the plain stat. It also runs after a save and
	/// after each new selection.
	/// </summary>
	public virtual void OnGiveUp()
	{
		SailorTrainController sailorTrainController = this;
		isTrain_ = false;
		trainBattle_ = null;
		sailorTrainController.UnLock();
		sailorTrainController.RefreshTrainButton();
		sailorTrainController.ReSelectSailor();
	}

	/// <summary>
	/// The press is ignored when nothing is selected or a request is pending. The lock is taken
	/// before branching, and each local failure below releases it.
	/// </summary>
	public virtual void OnTrain()
	{
		SailorTrainController sailorTrainController = this;
		if (currentItem_ == null || sailorTrainController.IsLock())
		{
			return;
		}
		SailorInfo sailor = currentItem_.GetSailor();
		sailorTrainController.Lock();
		if (isTrain_)
		{
			sailorTrainController.TrainSaveRequest();
		}
		else if (sailor.GetTrainCount() >= sailor.GetTrainMaxCount())
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_no_enough_count_notify"));
			sailorTrainController.UnLock();
		}
		else if (SailorTokenManager.GetInstance().GetTokenNumByIcon(sailor.GetIcon()) < GlobalConfigManager.SailorTrainConsumeTokenNum)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_no_enough_token_notify"));
			sailorTrainController.UnLock();
		}
		else
		{
			sailorTrainController.TrainRequest();
		}
	}

	private void TrainRequest()
	{
		// Sends only the sailor's icon; the reply goes to TrainRequestSuccess or TrainRequestFail.
		SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_SAILOR_TRAIN, new CallableAction<JsonValue>(TrainRequestSuccess), new CallableAction<JsonValue>(TrainRequestFail));
		socketNetCommand.AddField("icon", currentItem_.GetSailor().GetIcon());
		SocketManager.GetInstance().Send(socketNetCommand);
	}

	private void TrainRequestSuccess(JsonValue jsonData)
	{
		SailorTrainController sailorTrainController = this;
		NetUtility.ProcessCurrency(jsonData, true);
		SailorInfo sailor = currentItem_.GetSailor();
		// After the currency is processed, the token line is redrawn as required/owned.
		NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, GlobalConfigManager.SailorTrainConsumeTokenNum, SailorTokenManager.GetInstance().GetTokenNumByIcon(sailor.GetIcon())), consumeTrans);
		// Scans the stat keys in order and keeps only the first one whose reply value is positive.
		// Empty keys count as 0. For example, hp 0 and attack 5 give a pending attack +5 shown as
		// "current +5".
		for (int i = 0; i < GlobalConfig.BattleProps.Length; i++)
		{
			string text = GlobalConfig.BattleProps[i];
			int num = 0;
			if (!string.IsNullOrEmpty(text))
			{
				num = jsonData.Get(text).GetInt();
			}
			if (num > 0)
			{
				trainBattle_ = new BattlePropInfo();
				trainBattle_.Init(text, num);
				NGUIUtility.SetLabelText(string.Format(ADD_FORMAT, sailor.GetBonusValue(text), num), battleTransDic_[text]);
				break;
			}
		}
		isTrain_ = true;
		sailorTrainController.RefreshTrainButton();
		sailorTrainController.UnLock();
	}

	/// <summary>
	/// Status 2100 shows the no-train-count tip and 2101 shows the no-token tip; other codes show
	/// nothing. The lock is always released.
	/// </summary>
	private void TrainRequestFail(JsonValue jsonData)
	{
		SailorTrainController sailorTrainController = this;
		int statusCode = NetUtility.GetStatusCode(jsonData);
		if (statusCode == 2100)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_no_enough_count_notify"));
		}
		else if (statusCode == 2101)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_no_enough_token_notify"));
		}
		sailorTrainController.UnLock();
	}

	/// <summary>
	/// attrAdd is a one-key object built from the pending roll, for example {"attack": 5}, sent
	/// with the sailor's id.
	/// </summary>
	private void TrainSaveRequest()
	{
		SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_SAILOR_TRAIN_SAVE, new CallableAction<JsonValue>(TrainSaveRequestSuccess), new CallableAction<JsonValue>(TrainSaveRequestFail));
		socketNetCommand.AddField("id", currentItem_.GetSailor().GetID());
		JsonValue jsonValue = JsonValue.Object();
		jsonValue.Add(trainBattle_.GetPropType(), trainBattle_.GetValue());
		socketNetCommand.AddField("attrAdd", jsonValue);
		SocketManager.GetInstance().Send(socketNetCommand);
	}

	/// <summary>
	/// The train count comes from the server and the bonus is added locally. The row is
	/// re-assembled, then OnGiveUp clears the pending roll and redraws the panel with the new
	/// totals.
	/// </summary>
	private void TrainSaveRequestSuccess(JsonValue jsonData)
	{
		SailorInfo sailor = currentItem_.GetSailor();
		sailor.SetTrainCount(jsonData.Get("trainCount").GetInt());
		sailor.AddBonusValue(trainBattle_.GetPropType(), trainBattle_.GetValue());
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_save_notify"));
		currentItem_.Refresh();
		OnGiveUp();
	}

	/// <summary>
	/// isTrain_ stays true here, so the button still reads Save and the next press retries the
	/// save.
	/// </summary>
	private void TrainSaveRequestFail(JsonValue jsonData)
	{
		SailorTrainController sailorTrainController = this;
		int statusCode = NetUtility.GetStatusCode(jsonData);
		if (statusCode == 2100)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_train_no_enough_count_notify"));
		}
		sailorTrainController.UnLock();
	}

	private void RefreshTrainButton()
	{
		if (isTrain_)
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_save"), trainLabelTrans);
		}
		else
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_train"), trainLabelTrans);
		}
	}

	/// <summary>
	/// Ends every row before emptying the list, so no row objects stay under the grid.
	/// </summary>
	private void ClearSailors()
	{
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(sailorItems_);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is SailorTrainListItemController))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SailorTrainListItemController));
			}
			SailorTrainListItemController sailorTrainListItemController = (SailorTrainListItemController)obj;
			sailorTrainListItemController.End();
			UnityRuntimeServices.Update(enumerator, sailorTrainListItemController);
		}
		sailorItems_.Clear();
	}

	/// <summary>
	/// Appends one row per sailor on the current ship without clearing first; ActiveTab's
	/// ClearSailors runs before this.
	/// </summary>
	private void RefreshSailors()
	{
		List<SailorInfo> sailorList = PlayerInfo.GetInstance().GetCurShip().GetSailorList();
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(sailorList);
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is SailorInfo))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SailorInfo));
			}
			SailorInfo sailorInfo = (SailorInfo)obj;
			SailorTrainListItemController sailorTrainListItemController = SailorTrainListItemController.Create(sailorInfo, new CallableAction<SailorTrainListItemController>(SelectItem), uiGrid.gameObject);
			UnityRuntimeServices.Update(enumerator, sailorInfo);
			sailorItems_.Add(sailorTrainListItemController);
		}
		uiGrid.Reposition();
	}

	/// <summary>
	/// Sailors under 4 stars are refused with a tip, and the current selection is left unchanged.
	/// For example, a 3-star sailor is refused, while a 4-star one is selected and any pending roll
	/// is discarded.
	/// </summary>
	private void SelectItem(SailorTrainListItemController item)
	{
		if (item.GetSailor().GetStar() < 4)
		{
			WeakTipController.Create(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_train_star_limit_notify"), 4));
			return;
		}
		if (currentItem_ != null)
		{
			currentItem_.SetSelect(false);
		}
		currentItem_ = item;
		currentItem_.SetSelect(true);
		OnGiveUp();
	}

	/// <summary>
	/// With no selection, the portrait shadow shows, the stat labels read "0" and the name, level,
	/// count and cost labels are blank.
	/// </summary>
	private void ReSelectSailor()
	{
		if (currentItem_ == null)
		{
			NGUITools.SetActive(sailorIconTrans.gameObject, false);
			NGUITools.SetActive(tokenIconObj, false);
			NGUITools.SetActive(headShadowObj, true);
			NGUIUtility.SetLabelText(string.Empty, sailorNameTrans);
			NGUIUtility.SetLabelText(string.Empty, levelTrans);
			NGUIUtility.SetLabelText("0", hpTrans);
			NGUIUtility.SetLabelText("0", attackTrans);
			NGUIUtility.SetLabelText("0", armorTrans);
			NGUIUtility.SetLabelText("0", motionTrans);
			NGUIUtility.SetLabelText("0", criTrans);
			NGUIUtility.SetLabelText("0", tenacityTrans);
			NGUIUtility.SetLabelText("0", hitTrans);
			NGUIUtility.SetLabelText("0", dodgeTrans);
			NGUIUtility.SetLabelText(string.Empty, trainCountLabelTrans);
			NGUIUtility.SetLabelText(string.Empty, trainCountTrans);
			NGUIUtility.SetLabelText(string.Empty, consumeTrans);
			return;
		}
		SailorInfo sailor = currentItem_.GetSailor();
		NGUITools.SetActive(sailorIconTrans.gameObject, true);
		NGUITools.SetActive(headShadowObj, false);
		NGUIUtility.SetSprite(sailor.GetIconImage(), sailorIconTrans);
		NGUIUtility.SetLabelText(sailor.GetLocalName(), sailorNameTrans);
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[sailor.GetStar()], sailorNameTrans);
		NGUIUtility.SetLabelText(sailor.GetLevel().ToString(), levelTrans);
		NGUITools.SetActive(tokenIconObj, true);
		NGUIUtility.SetSprite(sailor.GetIconImage(), tokenIconTrans);
		NGUIUtility.SetLabelText(sailor.GetHp().ToString(), hpTrans);
		NGUIUtility.SetLabelText(sailor.GetAttack().ToString(), attackTrans);
		NGUIUtility.SetLabelText(sailor.GetArmor().ToString(), armorTrans);
		NGUIUtility.SetLabelText(sailor.GetMotion().ToString(), motionTrans);
		NGUIUtility.SetLabelText(sailor.GetCri().ToString(), criTrans);
		NGUIUtility.SetLabelText(sailor.GetTenacity().ToString(), tenacityTrans);
		NGUIUtility.SetLabelText(sailor.GetHit().ToString(), hitTrans);
		NGUIUtility.SetLabelText(sailor.GetDodge().ToString(), dodgeTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_train")), trainCountLabelTrans);
		NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, sailor.GetTrainCount(), sailor.GetTrainMaxCount()), trainCountTrans);
		NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, GlobalConfigManager.SailorTrainConsumeTokenNum, SailorTokenManager.GetInstance().GetTokenNumByIcon(sailor.GetIcon())), consumeTrans);
	}

	/// <summary>
	/// UnLock, Lock and IsLock only read or write isLock_.
	/// </summary>
	private void UnLock()
	{
		isLock_ = false;
	}

	private void Lock()
	{
		isLock_ = true;
	}

	private bool IsLock()
	{
		return isLock_;
	}
}
