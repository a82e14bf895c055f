/*
 * Builds a dialog where the player trades one sailor token for another token of the same star
 * rating. Create loads the panel prefab and runs Init, which fills the static labels, draws the
 * origin token held in data_ through RefreshUI and fills the grid through RefreshList. Clicking a
 * row calls OnSelectItem, which sets currentItem_ as the destination and redraws. OnSwitch checks
 * the request and sends it; SwitchSuccess updates the counters, plays the switch animation and
 * redraws once the animation ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Boo.Lang.Runtime;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class SailorTokenSwitchController : UIRootComponent
{
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorTokenSwitchPanel";

	public Transform titleTrans;

	public UIGrid uiGrid;

	public Transform closeTrans;

	public Transform switchLabelTrans;

	public Transform destListLabelTrans;

	public Transform destTokenTrans;

	public Transform originTokenTrans;

	public Transform tipConsumeDiamondLabelTrans;

	public Transform tipConsumeCoinLabelTrans;

	public Transform iconTrans;

	public GameObject starPointObj;

	public Transform nameTrans;

	public Transform numTrans;

	public Transform destIconTrans;

	public GameObject destStarPointObj;

	public Transform destNameTrans;

	public Transform destNumTrans;

	public GameObject destIconBgObj;

	public SailorTokenSwitchAnim tokenSwitchAnim;

	public Transform selectTipLabelTrans;

	/// <summary>
	/// Rows created by RefreshList, kept in the order of the token list returned for data_'s star.
	/// </summary>
	private List<SailorTokenSwitchListItemController> items_;

	/// <summary>
	/// Destination row; stays null until the first click, and RefreshUI shows the select prompt
	/// while it is null.
	/// </summary>
	private SailorTokenSwitchListItemController currentItem_;

	/// <summary>
	/// Origin token set by Init; RefreshUI, RefreshList and OnSwitch all read it, so Init must run
	/// before any of them.
	/// </summary>
	private SailorTokenInfo data_;

	/// <summary>
	/// Star prefab instance under starPointObj; it is destroyed and replaced on each RefreshUI so
	/// that stars do not pile up.
	/// </summary>
	private GameObject starObject_;

	private GameObject destStarObject_;

	public SailorTokenSwitchController()
	{
		items_ = new List<SailorTokenSwitchListItemController>();
	}

	/// <summary>
	/// Use this factory rather than adding the component by hand, because RefreshUI dereferences
	/// data_, which only Init sets.
	/// </summary>
	public static SailorTokenSwitchController Create(SailorTokenInfo data)
	{
		GameObject gameObject = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		SailorTokenSwitchController sailorTokenSwitchController = (SailorTokenSwitchController)gameObject.GetComponent(typeof(SailorTokenSwitchController));
		sailorTokenSwitchController.Init(data);
		return sailorTokenSwitchController;
	}

	public virtual void Init(SailorTokenInfo data)
	{
		data_ = data;
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_switch"), switchLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_dest_list_sailor_token"), destListLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_dest_sailor_token"), destTokenTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_origin_sailor_token"), originTokenTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_select_notify"), selectTipLabelTrans);
		// The coin cost is written once here from the global config; later refreshes do not
		// rewrite it.
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_consume_coin_notify"), GlobalConfigManager.SailorTokenSwitchCoin), tipConsumeCoinLabelTrans);
		// At this point currentItem_ is still null, so RefreshUI draws the empty destination side
		// before the list exists.
		RefreshUI();
		RefreshList();
		ResetShineAnchor();
	}

	public virtual void RefreshUI()
	{
		NGUIUtility.SetSprite(data_.GetIcon(), iconTrans);
		// The old star is detached first because Unity's Destroy takes effect only at the end of
		// the frame; detaching keeps it from sitting next to the new star until then.
		if (starObject_ != null)
		{
			starObject_.transform.parent = null;
			UnityEngine.Object.Destroy(starObject_);
		}
		starObject_ = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(data_.GetStar())));
		NGUIUtility.SetParent(starObject_, starPointObj);
		NGUIUtility.SetLabelText(data_.GetName(), nameTrans);
		// The quality color array is indexed by star, so the star value must fall inside its
		// range.
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[data_.GetStar()], nameTrans);
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_num_notify"), data_.GetNum()), numTrans);
		// With no free switches left, the label shows the diamond price derived from the paid
		// switch count; otherwise it shows the free switches remaining. For example, 2 available
		// times gives the count message with 2.
		if (PlayerInfo.GetInstance().GetAvailableSwitchSailorTokenTimes() <= 0)
		{
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_consume_diamond_notify"), GlobalConfigManager.GetSailorTokenSwitchDiamod(PlayerInfo.GetInstance().GetSailorTokenSwitchCount())), tipConsumeDiamondLabelTrans);
		}
		else
		{
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_count_notify"), PlayerInfo.GetInstance().GetAvailableSwitchSailorTokenTimes()), tipConsumeDiamondLabelTrans);
		}
		// No destination yet: show the prompt, hide the destination icon and background, and blank
		// its name and count.
		if (currentItem_ == null)
		{
			NGUITools.SetActive(selectTipLabelTrans.gameObject, true);
			NGUITools.SetActive(destIconTrans.gameObject, false);
			NGUITools.SetActive(destIconBgObj, false);
			if (destStarObject_ != null)
			{
				destStarObject_.transform.parent = null;
				UnityEngine.Object.Destroy(destStarObject_);
			}
			NGUIUtility.SetLabelText(string.Empty, destNameTrans);
			NGUIUtility.SetLabelText(string.Empty, destNumTrans);
			return;
		}
		NGUITools.SetActive(selectTipLabelTrans.gameObject, false);
		NGUITools.SetActive(destIconTrans.gameObject, true);
		NGUITools.SetActive(destIconBgObj, true);
		SailorTokenInfo data = currentItem_.GetData();
		NGUIUtility.SetSprite(data.GetIcon(), destIconTrans);
		if (destStarObject_ != null)
		{
			destStarObject_.transform.parent = null;
			UnityEngine.Object.Destroy(destStarObject_);
		}
		destStarObject_ = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(data.GetStar())));
		NGUIUtility.SetParent(destStarObject_, destStarPointObj);
		NGUIUtility.SetLabelText(data.GetName(), destNameTrans);
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[data.GetStar()], destNameTrans);
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_num_notify"), data.GetNum()), destNumTrans);
	}

	public virtual void RefreshList()
	{
		// The candidate destinations share the origin's star; the origin itself is removed so it
		// cannot be picked as its own destination.
		List<SailorTokenInfo> tokensByStar = SailorTokenManager.GetInstance().GetTokensByStar(data_.GetStar());
		tokensByStar.Remove(data_);
		IEnumerator enumerator = UnityRuntimeServices.GetEnumerator(tokensByStar);
		// Each element is coerced to SailorTokenInfo if it is not one already, then gets a row
		// under the grid wired to OnSelectItem.
		while (enumerator.MoveNext())
		{
			object obj = enumerator.Current;
			if (!(obj is SailorTokenInfo))
			{
				obj = RuntimeServices.Coerce(obj, typeof(SailorTokenInfo));
			}
			SailorTokenInfo sailorTokenInfo = (SailorTokenInfo)obj;
			items_.Add(SailorTokenSwitchListItemController.Create(sailorTokenInfo, new CallableAction<SailorTokenSwitchListItemController>(OnSelectItem), uiGrid.gameObject));
			UnityRuntimeServices.Update(enumerator, sailorTokenInfo);
		}
		// Reposition runs once after all rows are added, so the grid lays them out in one pass.
		uiGrid.Reposition();
		DetectDragPanelMove();
	}

	/// <summary>
	/// The checks run in order: a destination must be selected, coins must cover the switch cost,
	/// and the origin count must be above zero. Only the first failure shows a tip. The request
	/// carries sId for the origin and tId for the destination.
	/// </summary>
	public virtual void OnSwitch()
	{
		if (currentItem_ == null)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_select_token_notify"));
		}
		else if (!PlayerInfo.GetInstance().IsCoinEnough(GlobalConfigManager.SailorTokenSwitchCoin))
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_coin"));
		}
		else if (data_.GetNum() <= 0)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_no_enough_token_notify"));
		}
		else
		{
			SocketNetCommand socketNetCommand = new SocketNetCommand(NetProtocol.ON_SAILOR_TOKEN_SWITCH, new CallableAction<JsonValue>(SwitchSuccess));
			socketNetCommand.AddField("sId", data_.GetID());
			socketNetCommand.AddField("tId", currentItem_.GetData().GetID());
			SocketManager.GetInstance().Send(socketNetCommand);
		}
	}

	/// <summary>
	/// Runs on the server's success reply to the switch request.
	/// </summary>
	public virtual void SwitchSuccess(JsonValue jsonData)
	{
		SailorTokenSwitchController sailorTokenSwitchController = this;
		// This runs before the free-switch count is overwritten below. A switch made with zero
		// free times is a paid one, so the paid count that sets the diamond price goes up by one.
		if (PlayerInfo.GetInstance().GetAvailableSwitchSailorTokenTimes() <= 0)
		{
			PlayerInfo.GetInstance().IncSailorTokenSwitcCount();
		}
		NetUtility.ProcessCurrency(jsonData, true);
		// Only the destination row is redrawn now; the origin side is redrawn by WaitAnim after
		// the animation.
		currentItem_.Refresh();
		// The free-switch count is taken from the reply's availableTimes field.
		PlayerInfo.GetInstance().SetAvailableSwitchSailorTokenTimes(jsonData.Get("availableTimes").GetInt());
		tokenSwitchAnim.DoAnim();
		sailorTokenSwitchController.StartCoroutine(WaitAnim());
	}

	/// <summary>
	/// Polls every 0.2 seconds until the animation reports it is finished, then queues the success
	/// tip and redraws both sides.
	/// </summary>
	private IEnumerator WaitAnim()
	{
		while (!tokenSwitchAnim.IsFinish())
		{
			yield return new WaitForSeconds(0.2f);
		}
		WeakTipManager.GetInstance().AddTipMessage(LanguageManager.GetInstance().GetText("dialog_sailor_token_switch_success_notify"));
		RefreshUI();
	}

	/// <summary>
	/// Clears the highlight on the previous row before highlighting the new one. Picking the same
	/// row again leaves it highlighted.
	/// </summary>
	public virtual void OnSelectItem(SailorTokenSwitchListItemController item)
	{
		if (currentItem_ != null)
		{
			currentItem_.SetSelect(false);
		}
		currentItem_ = item;
		currentItem_.SetSelect(true);
		RefreshUI();
	}

	public virtual void OnClose()
	{
		EndWithMask();
	}
}
