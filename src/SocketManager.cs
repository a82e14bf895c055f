/*
 * Lazily created singleton that turns SocketNetCommands into NetRequests, hands them to
 * ExecutionManager with a SocketCallableHandler, and keeps one touch-blocking wait layer open for
 * blocking commands. A global status handler maps server status codes to localized messages and
 * recovery actions. The actions resync basic data, chain basic, sailor and cabin reloads, or log
 * out. Each resync reuses the login command, and day tracking decides when a day change starts
 * one. Per-command sign strings live in a dictionary that Clear empties along with the pending
 * tasks.
 */
using System;
using System.Collections.Generic;
using Boo.Lang;

[Serializable]
public class SocketManager {

	[NonSerialized]
	private static SocketManager instance_;
	
	/// <summary>
	/// Default host used by Send unless a command assigns its own.
	/// </summary>
	private string ipAddress_;
	private int port_;
	private LoadingMaskLayerController waitLayer_;
	
	/// <summary>
	/// Command codes whose request body is compressed. The next set lists codes whose response is
	/// compressed.
	/// </summary>
	[NonSerialized]
	public static readonly HashSet<short> ZIP_REQUEST_COMMAND = new HashSet<short>(new short[] {200});
	[NonSerialized]
	public static readonly HashSet<short> ZIP_RESPONSE_COMMAND = new HashSet<short>(
	    new short[] {200, 1080, 1042, 1402, 
							 1509, 1405, 1043, 1001});

	private NetStatusHandler globalHandler_;

	private Dictionary<short, string> signBucket_;
	
	/// <summary>
	/// -1 means no day has been recorded yet, which turns off day sync until SetDay is called.
	/// </summary>
	private int day_;

	public SocketManager()
	{
		globalHandler_ = new NetStatusHandler();
		signBucket_ = new Dictionary<short, string>();
		day_ = -1;
	}

	public static SocketManager GetInstance()
	{
		if (instance_ == null)
			instance_ = new SocketManager();
		
		return instance_;
	}
	
	public virtual void SetIPAddress(string ipAddress, int port)
	{
		this.ipAddress_ = ipAddress;
		this.port_ = port;
	}
	
	public virtual void Send(SocketNetCommand command)
	{
		// FilterCommand runs before the body is read, so the fields it adds can be part of the
		// request.
		NetUtility.FilterCommand(command);
		NetRequest request = new NetRequest();
		request.Code = command.GetCommandCode();
		request.Body = command.GetContent();
		request.SetRequestZip(ZIP_REQUEST_COMMAND.Contains(command.GetCommandCode()));
		request.SetResponseZip(ZIP_RESPONSE_COMMAND.Contains(command.GetCommandCode()));
		request.SetDevelop(false);
		if (command.IsAssignHost()) {
			request.IP = command.GetHost();
			request.Port = command.GetPort();
		}
		else {
			request.IP = this.ipAddress_;
			request.Port = this.port_;
		}
		// The handler wraps this same command, so the reply or the synthetic error reaches its
		// callbacks. The wait layer opens after the task is submitted.
		ExecutionManager.GetInstance().SubmitAndManage(new NetCallable(request), new SocketCallableHandler(command));
		if (command.IsBlock()) {
			this.OpenWaitLayer();
		}
	}
	
	public virtual bool GlobalHandle(JsonValue jsonData)
	{
		return this.globalHandler_.Response(jsonData);
	}
	
	public virtual void Init()
	{
		ExecutionManager.GetInstance().Init();
		this.InitGlobalStatusHandler();
	}

	/// <summary>
	/// OnEnterBackground calls this method. OnRecoveryFromBackground only re-inits
	/// ExecutionManager, so cleared signs stay empty.
	/// </summary>
	public virtual void Clear()
	{
		this.signBucket_.Clear();
		ExecutionManager.GetInstance().Clear();
		this.CloseWaitLayer();
	}

	public virtual void OnEnterBackground()
	{
		this.Clear();
	}

	public virtual void OnRecoveryFromBackground()
	{
		ExecutionManager.GetInstance().Init();
	}

	/// <summary>
	/// A command with no stored sign returns an empty string, never null.
	/// </summary>
	public virtual string GetSign(short command)
	{
		string sign = null;
		this.signBucket_.TryGetValue(command, out sign);

		if (null == sign)
			sign = string.Empty;
		return sign;
	}

	public virtual void AddSign(short command, string sign)
	{
		this.signBucket_[command] = sign;
	}



	/// <summary>
	/// Only one wait layer exists at a time, and calls while it is open do nothing. First touch
	/// stays disabled until CloseWaitLayer.
	/// </summary>
	public virtual void OpenWaitLayer()
	{
		if (this.waitLayer_ != null)
			return;
		
		waitLayer_ = LoadingMaskLayerController.Create();
		UIManager.GetInstance().CreateTopLayer(waitLayer_.transform);
		UIManager.GetInstance().EnableFirstTouch(false);
	}
	
	public virtual void CloseWaitLayer()
	{
		if (waitLayer_ == null)
			return;
		
		waitLayer_.End();
		UIManager.GetInstance().EnableFirstTouch(true);
		waitLayer_ = null;
	}

	public virtual void SetDay(int day)
	{
		this.day_ = day;
	}
	
	/// <summary>
	/// Example: after SetDay(5), day 5 returns false and day 6 returns true. Before any SetDay,
	/// every day returns false.
	/// </summary>
	public virtual bool IsRequireSyncDayData(int day)
	{
		bool result = day_ != -1;
		if (result)
			result = day_ != day;
		return result;
	}
	
	public virtual void SyncDayData(int day)
	{
		if (this.IsRequireSyncDayData(day)) {
			// With a null or empty user id, nothing is sent.
			if (PlayerInfo.GetInstance().GetUserId() == null || PlayerInfo.GetInstance().GetUserId().Equals(string.Empty))
				return;

			SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, SyncBasicOver);
			// This resync opens no wait layer, skips global status handling and clears its
			// day-data sync flag.
			command.SetIsBlock(false);
			command.SetDoGlobalHandle(false);
			command.SetIsSyncDayData(false);
			this.Send(command);
		}
	}
	
	/// <summary>
	/// Each entry pairs a status code with localized text and a recovery action; entries with null
	/// supply no action.
	/// </summary>
	private void InitGlobalStatusHandler()
	{
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(NetStatusCode.UNKNOW_ERROR, this.GetLocalText("net_unknow_error"), ServerBreak));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(NetStatusCode.PARAM_ERROR, this.GetLocalText("net_param_error"), null));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1000, this.GetLocalText("basic_no_enough_money"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1001, this.GetLocalText("basic_no_coin"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1002, this.GetLocalText("basic_no_enough_exp"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1004, this.GetLocalText("basic_no_enough_phsical_power"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1047, this.GetLocalText("player_basic_data_isnt_sync"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1005, this.GetLocalText("basic_no_enough_player_level"), SyncAllData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1006, this.GetLocalText("dialog_full_of_builder"), SyncBasicAndCabinData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1007, this.GetLocalText("basic_no_enough_exp_book"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1008, this.GetLocalText("dialog_no_living_room"), SyncBasicAndCabinData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1009, this.GetLocalText("basic_no_enough_repute"), SyncBasicData));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(NetStatusCode.LOGIN_IN_OTHER_PLACE, this.GetLocalText("login_in_other_place"), Logout));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(NetStatusCode.FORCE_RELOGIN, this.GetLocalText("force_relogin"), Logout));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1015, this.GetLocalText("dialog_error_cabin_state"), Logout));
		this.globalHandler_.AddItemHandler(new NetStatusItemHandler(1041, this.GetLocalText("ship_sailor_existed"), null));
	}
	
	private string GetLocalText(string text)
	{
		return LanguageManager.GetInstance().GetText(text);
	}

	private void ServerBreak(JsonValue json)
	{
	}
	
	private void SyncBasicData(JsonValue json)
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, SyncBasicOver);
		GetInstance().Send(command);
	}
	
	private void SyncBasicOver(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();
	}

	private void SyncBasicAndCabinData(JsonValue json)
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, SyncBasicAndCabinDataSuccess);
		GetInstance().Send(command);
	}
	
	private void SyncBasicAndCabinDataSuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();
		this.LoadCabin();
	}
	
	private void SyncAllData(JsonValue json)
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, SyncAllDataSuccess);
		GetInstance().Send(command);
	}
	
	/// <summary>
	/// A full resync chains login, then sailors, then cabins, each request sent from the previous
	/// reply's handler.
	/// </summary>
	private void SyncAllDataSuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().LoadBasic(json);
		PlayerInfo.GetInstance().LoadedPostInit();
		this.LoadSailors();
	}

	private void LoadSailors()
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOADSAILORS, LoadSailorsSuccess);
		GetInstance().Send(command);
	}
	
	public virtual void LoadSailorsSuccess(JsonValue json)
	{
		PlayerInfo.GetInstance().GetCurShip().ClearSailors();
		
		PlayerInfo.GetInstance().LoadSailors(json.Get("sailors"));
		this.LoadCabin();
	}
	
	private void LoadCabin()
	{
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOADCABINS, LoadCabinSuccess);
		GetInstance().Send(command);
	}
	
	public virtual void LoadCabinSuccess(JsonValue json)
	{
		// Cabins are cleared before loading, so the reply replaces the current set rather than
		// adding to it.
		PlayerInfo.GetInstance().GetCurShip().ClearCabin();
		PlayerInfo.GetInstance().GetCurShip().LoadCabins(json.Get("cabins"));
		PlayerInfo.GetInstance().PostLoad();
		
		// Models are rebuilt only when the current scene is ShipInside; in other scenes only the
		// data is reloaded.
		string sceneName = HTSceneManager.GetInstance().GetCurrentScene().GetName();
		if (!sceneName.Equals("ShipInside"))
			return;
		
		CabinManager.GetInstance().ReleaseModel();
		SailorManager.GetInstance().ReleaseModel();
		CabinManager.GetInstance().CreateModel();
		SailorManager.GetInstance().CreateModel();
	}
	
	private void Logout(JsonValue json)
	{
		NavigatorManager.GetInstance().Logout();
		// Logout also drops every pending task and closes the wait layer.
		GetInstance().ClearAllTasks();
	}

	public virtual string GetIPAddress()
	{
		return ipAddress_;
	}
	
	public virtual int GetPort()
	{
		return port_;
	}

	public virtual void ClearAllTasks()
	{
		ExecutionManager.GetInstance().ClearAllTasks();
		this.CloseWaitLayer();
	}

}
