/*
 * Drives one row of a sailor list, which shows either a sailor's card with a fire or expel button
 * or an empty recruit slot. After Create, the caller stores a sailor with SetSailor and draws it
 * with SetHasData, or shows the empty slot with SetNoData. Selecting the row fires a working
 * sailor and expels an idle one. An expel passes through one or two confirmation dialogs first.
 * Server replies come back through JsonCallback. The success handlers update SailorManager, redraw
 * the row and call the refresh callback so the owning list can rebuild.
 */
using System;
using UnityEngine;

public class SailorListItemController : ListItemController
{
	/// <summary>
	/// Set by SetHasData and SetNoData and read by IsNoData.
	/// </summary>
	public enum ItemState
	{
	HasData,
	NoData
	}

	public Transform expelButtonTrans;
	public GameObject dataObj;
	public Transform noDataTrans;
	public Transform recruitLabelTrans;
	public GameObject perfectJobObj;

	// The sailor showing in item
	protected SailorInfo sailor_;
	// show data in item or empty
	protected ItemState state_;
	// Request throw sailor out of ship
	protected SocketNetCommand loadCommand_;
	// To refresh the list after changing a sailor
	protected Boo.Lang.ICallable refreshCallback_;

	// The path of the prefab
	[NonSerialized]
	private const string GUI_PATH = "GUI/Sailor/SailorListItem";

	/// <summary>
	/// Loads the prefab from GUI_PATH each time and parents it under the given object. It then runs
	/// Init, so a new item reports NoData until SetHasData is called.
	/// </summary>
	public static SailorListItemController Create(GameObject parent)
	{
		GameObject obj = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		NGUIUtility.SetParent(obj, parent);
		// Reset position
		int yCoord = -1;
		// Only the local z changes, to -1; x and y keep the values the prefab had after parenting.
		obj.transform.localPosition = new Vector3(obj.transform.localPosition.x, 
			obj.transform.localPosition.y, yCoord);
		SailorListItemController controller = (SailorListItemController)obj.GetComponent(typeof(SailorListItemController));
		controller.Init();
		return controller;
	}

	/// <summary>
	/// Only sets the state flag and the recruit label; it does not hide dataObj or show noDataTrans
	/// the way SetNoData does.
	/// </summary>
	public virtual void Init ()
	{
		state_ = ItemState.NoData;
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_recruit_verb"), recruitLabelTrans);
	}

	/// <summary>
	/// Needs sailor_ to be set, since it is dereferenced. The branch matches the button wording
	/// chosen in SetHasData: working sailors show the fire verb, idle ones the expel verb.
	/// </summary>
	public virtual void OnSelectSailor (GameObject target)
	{
		if (sailor_.IsWorking())
			OnFireSailor();
		else
			OnExpelSailor();
	}

	protected virtual void OnFireSailor ()
	{
		// The fire command is a local, unlike the expel command kept in loadCommand_. The server
		// reply reaches the handlers as the first argument of JsonCallback.Call.
		SocketNetCommand fireCmd = new SocketNetCommand(NetProtocol.ON_FIRE_SAILOR, new JsonCallback(OnFireSuccess), new JsonCallback(OnFireFail));
		fireCmd.AddField("id", sailor_.GetID());
		SocketManager.GetInstance().Send(fireCmd);
	}

	/// <summary>
	/// Applies the currency in the reply, then takes the sailor out of work through SailorManager.
	/// The sailor is now idle, so the button switches to the expel wording and colour that
	/// SetHasData would pick for an idle sailor.
	/// </summary>
	protected virtual void OnFireSuccess (JsonValue json)
	{
		NetUtility.ProcessCurrency(json, true);
		SailorManager.GetInstance().FireSailor(sailor_);
		SailorUtility.Assemble(dataObj.transform, sailor_);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_expel_verb"), expelButtonTrans);
		NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().expelSailorColor, expelButtonTrans);
		if (null != refreshCallback_)
			refreshCallback_.Call(new object[0]);
	}

	protected virtual void OnFireFail (JsonValue json)
	{
	}

	private void OnExpelSailor()
	{
		// 1.The sailor obj would be removed in OnExpelSuccess.
		UIConfirmController.CreateWithText(OnExpelSailorAgain,
		                                   null, LanguageManager.GetInstance().GetText("dialog_expel_sailor"));
	}


	/// <summary>
	/// For example, a 5-star sailor gets a second dialog with 5 formatted into its text. A 3-star
	/// sailor goes straight to the request after the first dialog.
	/// </summary>
	private void OnExpelSailorAgain()
	{
		// 2. Hightlight standards
		if (sailor_.GetStar() >= 4)
		{
			UIConfirmController.CreateWithText(RequestExpel,
			                                   null, string.Format(LanguageManager.GetInstance().GetText("dialog_expel_sailor_again"), 
			                                                       sailor_.GetStar()));
		}
		else
			RequestExpel();
	}

	private void RequestExpel()
	{
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_EXPEL_SAILOR, new JsonCallback(OnExpelSuccess), new JsonCallback(OnExpelFail));
		loadCommand_.AddField("id", sailor_.GetID());
		SocketManager.GetInstance().Send(loadCommand_);
	}
	
	/// <summary>
	/// SailorManager.ExpelSailor must receive sailor_ before it is cleared. SetNoData then switches
	/// the row to the empty slot and clears it again.
	/// </summary>
	private void OnExpelSuccess(JsonValue jsonData)
	{
		NetUtility.ProcessCurrency(jsonData, true);
		SailorManager.GetInstance().ExpelSailor(this.sailor_);
		sailor_ = null;
		SetNoData();
		if (null != refreshCallback_)
			refreshCallback_.Call(new object[0]);
	}
	
	private void OnExpelFail(JsonValue json)
	{
	}

	/// <summary>
	/// Requires SetSailor to have stored a sailor first; this method reads sailor_ and rebuilds the
	/// card from it.
	/// </summary>
	public virtual void SetHasData ()
	{
		state_ = ItemState.HasData;
		SailorUtility.Assemble(dataObj.transform, sailor_);
		if (sailor_.IsWorking())
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_fire_verb"), expelButtonTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().fireSailorColor, expelButtonTrans);
		}
		else
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_expel_verb"), expelButtonTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().expelSailorColor, expelButtonTrans);
		}

		NGUITools.SetActive(this.dataObj, true);
		NGUITools.SetActive(noDataTrans.gameObject, false);
		HTUtility.EnableCollider(this.dataObj.transform);
		// The perfect-job marker is shown only while the sailor is at its dream work.
		NGUITools.SetActive(perfectJobObj, sailor_.IsAtDreamWork());
	}


	public virtual void SetNoData()
	{
		state_ = ItemState.NoData;
		sailor_ = null;
		NGUITools.SetActive(this.dataObj, false);
		NGUITools.SetActive(noDataTrans.gameObject, true);
		HTUtility.EnableCollider(this.noDataTrans);
	}

	public virtual bool IsNoData ()
	{
		return ItemState.NoData == state_;
	}

	/// <summary>
	/// Only stores the reference; nothing is redrawn until SetHasData is called.
	/// </summary>
	public virtual void SetSailor(SailorInfo sailor)
	{
		this.sailor_ = sailor;
	}

	public virtual SailorInfo GetSailor()
	{
		return this.sailor_;
	}

	/// <summary>
	/// Called with an empty argument array after a successful fire or expel; a null value means no
	/// callback is made.
	/// </summary>
	public virtual void SetRefreshCallback(Boo.Lang.ICallable func)
	{
		refreshCallback_ = func;
	}

	// Wraps a response handler as a callable for the socket command
	private class JsonCallback : Boo.Lang.ICallable
	{
		private readonly Action<JsonValue> handler_;

		public JsonCallback(Action<JsonValue> handler)
		{
			handler_ = handler;
		}

		/// <summary>
		/// Expects the reply as args[0] and casts it to JsonValue; the return value is always null.
		/// </summary>
		public object Call(object[] args)
		{
			handler_((JsonValue)args[0]);
			return null;
		}
	}
}
