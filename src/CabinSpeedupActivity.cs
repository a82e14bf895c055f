/*
 * Finishes a cabin's construction early for money. ShowSpeedUpDialog opens a confirmation priced
 * from the remaining build time, and confirming sends the speed-up request. The reply sets the
 * build end to now, marks the cabin finished through CabinManager, recomputes coin capacity and
 * runs the caller's callback. The permission check runs again on confirm because time passes while
 * the dialog is open.
 */
using System;
using Boo.Lang;
using UnityEngine;

[Serializable]
public class CabinSpeedupActivity {
	
	[NonSerialized]
	private const string MONEY_NOTIFY_KEY = "CabinSpeedUp";
	
	private CabinInfo cabinInfo_;
	private ICallable successCallback_;
	
	public CabinSpeedupActivity (CabinInfo cabinInfo, ICallable successCallback) {
		cabinInfo_ = cabinInfo;
		successCallback_ = successCallback;
	}
	
	public virtual void  ShowSpeedUpDialog ()
	{
		if (!IsPermitSpeedUp()) {
			return;
		}
		UIMoneyConfirmController controller = UIMoneyConfirmController.Create(MONEY_NOTIFY_KEY, OnBuildingSpeedUp, null, string.Format(LanguageManager.GetInstance().GetText("dialog_cabin_speedup"), GetBuildingSpeedupMoney()));
		// While the guide runs, the dialog is also pushed onto the navigator stack.
		if (GuideManager.GetInstance().IsWorking() && controller != null)
		{
			NavigatorManager.GetInstance().PushUI(controller.gameObject);
		}
	}
	
	private int GetBuildingSpeedupMoney ()
	{
		// Seconds left until the build ends; an end time already passed costs 0.
		int remaining = (int) (cabinInfo_.GetBuildEndTime() - GameManager.GetInstance().GetCurrentTime());
		return (remaining < 0 ? 0 :  GlobalConfig.GetSpeedupMoneyCost(remaining));
	}
	
	private bool IsPermitSpeedUp ()
	{
		if (cabinInfo_.IsWorking()) return false;
		// Fewer than 10 seconds left refuses the speed-up with a tip.
		if (cabinInfo_.GetBuildEndTime() - GameManager.GetInstance().GetCurrentTime() < 10.0f) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_could_not_speedup"));
			return false;
		}
		return true;
	}
	
	private void  OnBuildingSpeedUp (GameObject target)
	{
		if (!IsPermitSpeedUp()) {
			return;
		}
		int money = GetBuildingSpeedupMoney();
		// A zero price sends no request.
		if (money == 0) {
			return;
		}
		if (!PlayerInfo.GetInstance().IsMoneyEnough(money)) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("basic_no_enough_money"));
			return;
		}
		
		SocketNetCommand cmd = new SocketNetCommand(NetProtocol.ON_SPEEDUP_CABIN, new JsonCallback(OnBuildingSpeedUpSuccess));
		cmd.AddField("index", cabinInfo_.GetIndex());
		SocketManager.GetInstance().Send(cmd);
	}

	private void OnBuildingSpeedUpSuccess (JsonValue json) {
		NetUtility.ProcessCurrency(json, true);
		cabinInfo_.SetBuildEndTime((int)GameManager.GetInstance().GetCurrentTime());
		CabinManager.GetInstance().BuildFinished(cabinInfo_);
		PlayerManager.GetInstance().CalCoinCapacity(PlayerInfo.GetInstance());
		if (null != successCallback_) {
			successCallback_.Call(new object[0]);
		}
	}

	/// <summary>
	/// Adapts a typed handler to ICallable; Call expects the JsonValue as its first argument.
	/// </summary>
	private class JsonCallback : ICallable {
		private readonly Action<JsonValue> handler_;

		public JsonCallback (Action<JsonValue> handler) {
			handler_ = handler;
		}

		public object Call (object[] args) {
			handler_((JsonValue)args[0]);
			return null;
		}
	}
}
