/*
 * One row of the nobility list. Create instantiates the row prefab under the given parent, and
 * Init copies one NobilityInfo into the row's labels and keeps the upgrade callback. The upgrade
 * button is visible only on the row for the player's next rank. Pressing it checks repute locally
 * before handing the request to the callback.
 */
using UnityEngine;
using System;

[Serializable()]
public class NobilityListItemController : ListItemController
{
	private const string GUI_PATH 						= "GUI/Nobility/NobilityListItem";
	private const string LABEL_FORMAT 					= "{0}:";
	public Transform coinLabelTrans;
	public Transform reputeLabelTrans;
	public Transform nameLabelTrans;
	public Transform coinTrans;
	public Transform ppTrans;
	public Transform reputeTrans;
	public Transform nameTrans;
	public Transform upgradeButtonLabelTrans;
	public GameObject upgradeButtonObj;
	private NobilityInfo data_;
	private Action upgradeCallback_;
	
	public static NobilityListItemController Create(NobilityInfo nobility, Action callback, GameObject parent)
	{
		GameObject obj	 		=  (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(obj, parent);
		// Keeps the prefab's x and y and sets z to -1.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, obj.transform.localPosition.y , -1);

		NobilityListItemController con = (NobilityListItemController)obj.GetComponent(typeof(NobilityListItemController));
		con.Init(nobility, callback);
		return con;
	}
	
	public virtual void Init(NobilityInfo nobility, Action callback)
	{
		data_				= nobility;
		upgradeCallback_	= callback;
		
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_nobility_daily_coin")), coinLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_require_repute")), reputeLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_nobility")), nameLabelTrans);

		NGUIUtility.SetLabelText(data_.GetDailyCoin().ToString(), coinTrans);
		NGUIUtility.SetLabelText(data_.GetDailyPp().ToString(), ppTrans);
		NGUIUtility.SetLabelText(data_.GetCostRepute().ToString(), reputeTrans);
		NGUIUtility.SetLabelText(data_.GetLocalName(), nameTrans);
		NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().GetNobilityColor(data_.GetLevel()), nameTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_cabin_upgrade"), upgradeButtonLabelTrans);

		// Button visibility is set here once, and again each time the list calls CheckUpgrade.
		this.CheckUpgrade();
	}
	
	public virtual void OnUpgrade(GameObject target)
	{
		// Without enough repute, a tip is shown and the method stops, so neither the callback nor
		// the server request runs.
		if(!PlayerInfo.GetInstance().IsReputeEnough(data_.GetCostRepute()))
		{
			WeakTipController.Create( LanguageManager.GetInstance().GetText("basic_no_enough_repute") );
			return ;
		}
		
		// The callback may be null, and then the click does nothing more.
		if(this.upgradeCallback_ != null)
		{
			this.upgradeCallback_();
		}
	}

	public virtual void CheckUpgrade()
	{
		// For example, player level 2 gives nextLevel 3, so only the level-3 row shows its button;
		// a player at level 0 sees it on level 1.
		int nextLevel 			= PlayerInfo.GetInstance().GetNobilityLevel() + 1;
		if(data_.GetLevel() == nextLevel)
		{
			NGUITools.SetActive(this.upgradeButtonObj, true);
		}
		else
		{
			NGUITools.SetActive(this.upgradeButtonObj, false);
		}
	}

	public virtual NobilityInfo GetData()
	{
		return this.data_;	
	}
}
