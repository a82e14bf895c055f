/*
 * Scene behaviour for a working cabin: ResetCabin asks the server to sell it by index, and
 * OnResetCabin then fires its sailors, clears and refreshes the cabin, and applies the currency
 * change; OnUpgrade applies an upgrade response using the build end time it carries.
 */
using UnityEngine;
using System;

[System.Serializable]
public class WorkingCabinBehavior : CabinBehavior {
	public WorkingCabinBehavior() {
	}
	
	[NonSerialized]
	protected static string LV_PREFIX = "  LV.";

	private const short CABIN_SELL_COMMAND = 2304;

	public override void Init(CabinInfo info) {
		base.Init(info);
	}

	/// <summary>
	/// Target of the Select message sent by CabinCamera.GameSelect; does nothing in this class.
	/// </summary>
	public virtual void Select() {
	}

	public override void SetInformationSource(CabinInfo info) {
		base.SetInformationSource(info);
	}

	public override void ResetCabin() {
		SocketNetCommand command = new SocketNetCommand(CABIN_SELL_COMMAND, new CallableFunc(args => { this.OnResetCabin((JsonValue)args[0]); return null; }));
		command.AddField("index", GetInformationSource().GetIndex());
		SocketManager.GetInstance().Send(command);
	}

	public virtual void OnResetCabin(JsonValue json) {
		SailorManager.GetInstance().FireAllSailors(GetInformationSource());
		GetInformationSource().Clean();
		CabinManager.GetInstance().RefreshCabin(this.GetInformationSource());
		NetUtility.ProcessCurrency(json, true);
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.BuildRemove);
	}

	public virtual void AddSailor(SailorInfo sailor) {
	}

	public virtual void RemoveSailor(SailorInfo sailor) {
	}

	public virtual void OnUpgrade(JsonValue json) {
		NetUtility.ProcessCurrency(json, false);
		CabinValueConfig config = CabinConfigManager.GetInstance().GetLevelValueConfig(GetInformationSource().GetCabinNameId(), GetInformationSource().GetLevel() + 1);
		// buildEndTime is read as an int from the response and handed to
		// CabinManager.UpgradeCabin.
		int time = json.Get("buildEndTime").GetInt();
		CabinManager.GetInstance().UpgradeCabin(this.GetInformationSource(), time);
	}
}
