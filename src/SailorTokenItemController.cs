/*
 * Builds one row of the token list from a prefab under the given parent and fills it from a
 * SailorTokenInfo. Rows with a count of zero are deactivated, the background sprite shows the
 * token's Start or Finish state, and the exchange button appears only for finished tokens whose
 * sailor the ship lacks. Its switch and exchange handlers report back through the callback passed
 * to Create, sending the row itself and true or false.
 */
using UnityEngine;
using System;

[Serializable]
public class SailorTokenItemController : ListItemController
{
	private const string GUI_PATH = "GUI/Sailor/SailorTokenItem";
	private const string START_STATE = "task_bg_start";
	private const string FINISH_STATE = "task_bg_finish";
	private const string TITLE_NUM_FORMAT = " x{0}";
	private const string EXTRA_FORMAT = "{0}";

	public Transform iconTrans;
	public Transform titleTrans;
	public Transform titleNumTrans;
	public Transform contentTrans;
	public Transform extraInfoTrans;
	public Transform bgTrans;
	public WidgetsSequence widgetsSequence;

	public Transform switchTrans;
	public Transform exchangeTrans;
	public GameObject exchangeObj;

	public GameObject starPointObj;
	public GameObject gotSailorObj;

	private SailorTokenInfo item_;

	static public SailorTokenItemController Create(SailorTokenInfo item, Boo.Lang.ICallable callback, GameObject parent)
	{
		GameObject obj = Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		NGUIUtility.SetParent(obj, parent);

		// After parenting, local z is set to -1 while x and y stay as the prefab placed them.
		int offset = -1;
		Vector3 pos = obj.transform.localPosition;
		pos.z = offset;
		obj.transform.localPosition = pos;

		SailorTokenItemController comp = obj.GetComponent(typeof(SailorTokenItemController)) as SailorTokenItemController;
		comp.Init(item, callback);
		return comp;
	}

	public virtual void Init(SailorTokenInfo item, Boo.Lang.ICallable callback)
	{
		item_ = item;
		// The callback is kept for OnSwitch and OnExchange.
		callback_ = callback;

		// Tokens with no count stay in the panel's list but their row is hidden.
		if (item_.GetNum() > 0) NGUITools.SetActive(gameObject, true);
		else NGUITools.SetActive(gameObject, false);

		NGUIUtility.SetSprite(item_.GetIcon(), iconTrans);
		NGUIUtility.SetLabelText(item_.GetName(), titleTrans);
		// GetStar indexes sailorQualityColors directly, so a sailor's star must be a valid index
		// into that array.
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[item_.GetStar()], titleTrans);
		NGUIUtility.SetLabelText(string.Format(TITLE_NUM_FORMAT, item_.GetNum()), titleNumTrans);
		NGUIUtility.SetLabelText(item_.GetDesc(), contentTrans);
		NGUIUtility.SetLabelText(string.Format(EXTRA_FORMAT, item_.GetExtraInfo()), extraInfoTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_switch"), switchTrans);
		// Start rows never show the exchange button; Finish rows show it only when the sailor is
		// not yet on the ship.
		if (item_.IsStart()){ 
			NGUIUtility.SetSprite(START_STATE, bgTrans);
			NGUITools.SetActive(exchangeObj, false );
		}
		else {
			NGUIUtility.SetSprite(FINISH_STATE, bgTrans);
			NGUITools.SetActive(exchangeObj, !item_.HasSailor() );
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_invite"), exchangeTrans);
		}
		
		NGUITools.SetActive(gotSailorObj, item_.HasSailor());
		// A star prefab chosen by the star count is instantiated under starPointObj each time Init
		// runs.
		GameObject starDiamond = Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(item_.GetStar()))) as GameObject;
		NGUIUtility.SetParent(starDiamond, starPointObj);

		// widgetsSequence is refreshed after every label and sprite above has been set.
		widgetsSequence.Refresh();
	}

	public virtual void OnSwitch()
	{
		// These args match what the panel's adapter reads: the row, then true for switch and false
		// for exchange.
		callback_.Call(new object[] { this, true });
	}

	public virtual void OnExchange()
	{
		callback_.Call(new object[] { this, false });
	}

	public virtual SailorTokenInfo GetItem()
	{
		return item_;
	}
}
