/*
 * Runs a business cabin in the scene. Init builds a coin tip object under the cabin. Update then
 * shows or hides it on every frame, depending on whether coins can be collected, and tints it when
 * the player's coins are full. Collecting is possible once more than
 * GlobalConfig.COLLECT_SHOW_TIME has passed since the cabin's business start time, or at once
 * during the guide's collect-coin step. Select collects, warns that coins are full, or opens the
 * BusinessCabinController panel. CollectCoin sends a request, and its reply, OnCollectCoin,
 * applies currency, restarts the business clock and plays the coin animation.
 */
using System;
using UnityEngine;

[Serializable]
public class BusinessCabinBehavior : WorkingCabinBehavior {
	[NonSerialized]
	static string COIN_TIP_PATH = "NewCabin/Tips/CoinTip";

	public GameObject preTipCoinObject;

	/// <summary>
	/// Built from preTipCoinObject in Init; Update uses it without a null check, so Init has to run
	/// before the first Update.
	/// </summary>
	private GameObject tipCoin_;

	public override void Init (CabinInfo info)
	{
		base.Init (info);

		tipCoin_ = HTUtility.BuildPrefab(preTipCoinObject, transform);
		if( CheckCollectingAvailable() )
			tipCoin_.SetActive(true);
		else
			tipCoin_.SetActive(false);
	}

	public virtual bool CheckCollectingAvailable()
	{
		// During the guide, the select-cabin step forces false and the collect-coin step forces
		// true; any other guide step falls through to the time check.
		if( GuideManager.GetInstance().IsWorking() )
		{
			if( GuideManager.GetInstance().IsSelectCabinAction() )
				return false;
			else if( GuideManager.GetInstance().IsCollectCoinAction() )
				return true;
		}

		if( cabinInfo_ == null )
		{
			Debug.LogError("cabin info is "+cabinInfo_);
			return false;
		}
		else
		{
			// Elapsed time since business started: current 1000 and start 700 give 300, which
			// allows collecting only if it exceeds COLLECT_SHOW_TIME.
			int earn = (int)(GameManager.GetInstance().GetCurrentTime() - cabinInfo_.GetBusinessStartTime() );
			if( earn <= GlobalConfig.COLLECT_SHOW_TIME)
				return false;
			else
				return true;
		}
	}

	public override void Select ()
	{
		// When coins are full the warning appears, and because the next condition then fails, the
		// cabin panel opens as well.
		if (CheckCollectingAvailable () && PlayerInfo.GetInstance().IsCoinFull()) {
			WeakTipController.Create (LanguageManager.GetInstance().GetText ("dialog_coin_full_notify"));
		}

		if (CheckCollectingAvailable () && !PlayerInfo.GetInstance().IsCoinFull()) {
			// During the guide a fixed 100-coin animation plays and no server request is sent.
			if( GuideManager.GetInstance().IsWorking() )
				MoneyAnimation(100);
			else
				CollectCoin();

		} else {
			AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageSailor);
			GameObject controller = BusinessCabinController.Create (this).gameObject;
			// During the guide the panel is pushed to the navigator.
			if( GuideManager.GetInstance().IsWorking() )
				NavigatorManager.GetInstance().PushUI(controller);
		}

	}

	public virtual void Update ()
	{
		if (CheckCollectingAvailable()) {
			tipCoin_.SetActive (true);

			if( PlayerInfo.GetInstance().IsCoinFull() )
				tipCoin_.renderer.material.SetColor("_Color", new Color(179f/255f, 21f/255f, 21f/255f) );
			else
				tipCoin_.renderer.material.SetColor("_Color", new Color(1f, 1f, 1f) );
		} else {
			tipCoin_.SetActive(false);
		}
	}

	public virtual void Start ()
	{

	}

	public override void InitName ()
	{
		SetName (GetInformationSource ().GetNameText (), cabinInfo_.GetLevel ().ToString (), ColorsFactory.GetInstance().businessColor);

		// 營收屬性
		GameObject objectValue = HTUtility.BuildPrefab (CabinFactory.GetInstance ().GetPreCabinProp (), transform);
		ObjectContainer objContainer_ = objectValue.GetComponent<ObjectContainer> ();

		// Only the first bonus is labelled, so the cabin needs at least one bonus.
		BattlePropInfo propInfo = cabinInfo_.GetBonuses () [0];
		string text = LanguageManager.GetInstance ().GetText (GlobalConfig.GetBattlePropLocalShortName (propInfo.GetPropType ()));
		NGUIUtility.SetLabelText (text, objContainer_.gameObjs [0].transform);

		Color color = CabinFactory.GetInstance ().GetPorpColor (propInfo.GetPropType ());
		NGUIUtility.SetWidgetColor (color, objContainer_.gameObjs [0].transform);

	}

	public virtual void CollectCoin() {
		SocketNetCommand request = new SocketNetCommand(NetProtocol.ON_COLLECT_CABIN, new CallableMethod<JsonValue>(OnCollectCoin));
		request.AddField("index", cabinInfo_.GetIndex());
		SocketManager.GetInstance().Send(request);
	}

	public virtual void OnCollectCoin(JsonValue collectJson) {
		int addCoin = collectJson.Get ("addCoin").GetInt ();
		NetUtility.ProcessCurrency (collectJson);

		// Resetting the start time to now makes CheckCollectingAvailable false until
		// COLLECT_SHOW_TIME passes again, so Update hides the tip.
		cabinInfo_.SetBusinessStartTime ((int)GameManager.GetInstance ().GetCurrentTime ());
		MoneyAnimation(addCoin);
	}

	void MoneyAnimation(int coin) {
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.CollectCoin);
		TipController.Create (COIN_TIP_PATH, this.gameObject, new Vector3 (0, 0, 0), coin.ToString (), 0);
		GameObject preMakeMoney = CabinFactory.GetInstance ().GetMakeMoney ();
		HTUtility.BuildPrefab (preMakeMoney, transform);
	}
}
