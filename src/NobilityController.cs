/*
 * Nobility panel that shows the player's current rank, daily rewards and repute, and lists every
 * rank from NobilityManager as a row. Create instantiates the prefab and runs Init for the header.
 * The rows are built in NextFrame, after which the list scrolls to the current rank. A row's
 * upgrade button calls UpgradeRequest, and the server's reply updates the player's level, then
 * refreshes the rows, the header and the scroll position.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Holoville.HOTween;

[Serializable()]
public class NobilityController : UIRootComponent
{
	private const string GUI_PATH 						= "GUI/Nobility/NobilityPanel";
	private const string LABEL_FORMAT 					= "{0}:";
	/// <summary>
	/// Length in seconds of the scroll tween in MoveToCurrentNobility.
	/// </summary>
	private const float TIME_MOVE						= 0.5f;

	/// <summary>
	/// Height of one row, used to turn a level into a scroll offset.
	/// </summary>
	public int listItemHeight							= 122;
	public Transform titleTrans;
	public Transform closeButtonLabel;

	public Transform currentNobilityLabelTrans;
	public Transform currentDailyCoinLabelTrans;
	public Transform currentReputeLabelTrans;
	public Transform currentNobilityNameTrans;
	public Transform currentDailyCoinTrans;
	public Transform currentDailyPpTrans;
	public Transform currentReputeTrans;

	public UIGrid uiGrid;

	private List<NobilityListItemController> items_ 	= new List<NobilityListItemController>();
	/// <summary>
	/// Holds the most recent purchase command.
	/// </summary>
	private SocketNetCommand loadCommand_;

    public static NobilityController Create()
	{
		GameObject nodeObj 		= GameObject.Instantiate(Resources.Load(GUI_PATH)) as GameObject;
		NobilityController con	= (NobilityController)nodeObj.GetComponent(typeof(NobilityController));
		con.Init();
		return con;
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_nobility_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonLabel);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_nobility_daily_coin")), currentDailyCoinLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_current_repute")), currentReputeLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_current_nobility")), currentNobilityLabelTrans);

		this.RefreshCurrentNobility();
	}

	public override void NextFrame()
	{
		// Builds one row per configured rank, in the dictionary's enumeration order, and gives
		// each row UpgradeRequest as its button callback.
		foreach(NobilityInfo info in NobilityManager.GetInstance().GetData().Values)
		{
			NobilityListItemController con = NobilityListItemController.Create(info, this.UpgradeRequest, uiGrid.gameObject);
			items_.Add(con);
		}

		// Lays out the rows the grid has just received.
		uiGrid.Reposition();

		this.MoveToCurrentNobility();
	}

	public virtual void	RefreshCurrentNobility()
	{
        // A level of zero or below means no rank: the name is blank, both rewards show zero and
        // the level-0 color is used.
        if(PlayerInfo.GetInstance().GetNobilityLevel() <= 0)
        {
            NGUIUtility.SetLabelText(string.Empty, currentNobilityNameTrans);
            NGUIUtility.SetLabelText("0", currentDailyCoinTrans);
            NGUIUtility.SetLabelText("0", currentDailyPpTrans);
            NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().GetNobilityColor(0), currentNobilityNameTrans);
        }
        else
        {
            NobilityInfo nobilityInfo = NobilityManager.GetInstance().Get(PlayerInfo.GetInstance().GetNobilityLevel());
            NGUIUtility.SetLabelText(nobilityInfo.GetLocalName(), currentNobilityNameTrans);
            NGUIUtility.SetLabelText(nobilityInfo.GetDailyCoin().ToString(), currentDailyCoinTrans);
            NGUIUtility.SetLabelText(nobilityInfo.GetDailyPp().ToString(), currentDailyPpTrans);
            NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().GetNobilityColor(nobilityInfo.GetLevel()), currentNobilityNameTrans);
        }
		// Repute is shown in both branches.
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetRepute().ToString(), currentReputeTrans);
	}

	public virtual void MoveToCurrentNobility()
	{
        // A player without a rank gets no scroll. For example, level 3 with the default height of
        // 122 moves the panel to y = 366.
        if(PlayerInfo.GetInstance().GetNobilityLevel() > 0)
        {
            int posY = listItemHeight * PlayerInfo.GetInstance().GetNobilityLevel();
            HOTween.To(dragPanel, TIME_MOVE, new TweenParms().Prop("Move", new Vector3(0, posY, 0))).Play();
        }
	}

	public virtual void UpgradeRequest()
	{
		// The request carries no fields. Only a success callback is given, so the command falls
		// back to its empty default failure function.
		this.loadCommand_ = new SocketNetCommand(NetProtocol.ON_BUY_NOBILITY, UpgradeSuccess);
		SocketManager.GetInstance().Send(this.loadCommand_);
	}
		
	private void UpgradeSuccess(JsonValue jsonData)
	{
		// The reply's currency changes are applied before the level is updated.
		NetUtility.ProcessCurrency(jsonData, true);

		// The new level comes from the reply's nobilityLevel field, not from adding one locally.
		PlayerInfo.GetInstance().SetNobilityLevel(jsonData.Get("nobilityLevel").GetInt());
		NobilityInfo nobilityInfo = NobilityManager.GetInstance().Get(PlayerInfo.GetInstance().GetNobilityLevel());

		WeakTipManager.GetInstance().AddTipMessage( string.Format(LanguageManager.GetInstance().GetText("dialog_upgrade_nobility_notify"), nobilityInfo.GetLocalName()) );

		// Each row checks again, so the upgrade button moves to the rank after the new level.
		foreach(NobilityListItemController item in items_)
		{
			item.CheckUpgrade();
		}

		this.RefreshCurrentNobility();
		this.MoveToCurrentNobility();

        // Task progress is checked last, after all player state has been updated.
        TaskManager.GetInstance().ProcessAllTask();
	}

	public virtual void OnClose(GameObject target)
	{
		this.End();
	}

}
