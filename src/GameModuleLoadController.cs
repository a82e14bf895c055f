/*
 * Shows a progress panel while config files are synced from the server and the game modules load.
 * Init sends the config-sync request built by ConfigFileManager. The reply's "configs" entries are
 * applied one per frame from Update while the state is UpdateConfig. LoadConfigs then runs
 * GameModule.LoadA through LoadD, one frame apart, through chained coroutines. Sync failure or any
 * thrown exception ends the panel and returns login to Idle, and success moves login to
 * PlayerLogin.
 */
using UnityEngine;
using System;
using System.Collections;

[Serializable]
public class GameModuleLoadController : UIMaskComponent {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Init/GameModuleLoadPanel";	
	[NonSerialized]
	private const int LOAD_CONFIG_COUNT = 4;	
	public Transform titleTxt;
	public Transform progressTxt;
	public UISlider progress;
	
	[Serializable]
	public enum State {
		None,
		UpdateConfig,
		LoadConfig,
		Finish
	}
	
	/// <summary>
	/// Update does work only while this is UpdateConfig; every other state makes it return at once.
	/// </summary>
	private State state_;
	/// <summary>
	/// Number of config entries in the sync reply, left at 0 when there are none.
	/// </summary>
	private int maxNum_;
	private int currentNum_;
	private JsonValue configJson_;
	private SocketNetCommand loadCommand_;
	
	public GameModuleLoadController() {
		state_ = State.None;
	}
	
	public static GameModuleLoadController Create() {
		GameObject go = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		GameModuleLoadController controller = (GameModuleLoadController)go.GetComponent(typeof(GameModuleLoadController));
		controller.Init();
		return controller;
	}
	
	public virtual void Init () {
		currentNum_ = 0;
		maxNum_ = 0;
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_game_module_load_title"),
		                         titleTxt);
		progress.sliderValue = 0;
		SetProgress();
		
		GameModule.PreLoad();
		
		loadCommand_ = new SocketNetCommand(NetProtocol.ON_SYNC_CONFIG,
			OnSyncConfig, OnSyncConfigFail);
		loadCommand_.UnAddGID();
		loadCommand_.SetField(ConfigFileManager.GetInstance().ToRequestJsonValue());
		SocketManager.GetInstance().Send(loadCommand_);
	}
	
	public virtual void OnSyncConfig(JsonValue jsonData) {
		UpdateConfigs(jsonData.Get("configs"));
	}
	
	public virtual void OnSyncConfigFail(JsonValue jsonData) {
		WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
		LoginManager.GetInstance().UpdateState(LoginState.Idle);
		End();
	}
	
	private void UpdateConfigs(JsonValue configJson) {
		// A null or empty configs value skips straight to module loading.
		if (configJson != null && configJson.GetLength() > 0) {
			currentNum_ = 0;
			configJson_ = configJson;
			maxNum_ = configJson.GetLength();
			state_ = State.UpdateConfig;
			Debug.Log("[SyncConfigStateAction] sync config file success");
		} else {
			Debug.Log("[SyncConfigStateAction] no need to sync config file");
			LoadConfigs();
		}
	}
	
	public virtual void Update () {
		if (state_ != State.UpdateConfig) {
			return;
		}
		StepUpdateConfigs();
	}
	
	private void StepUpdateConfigs() {
		// Once every entry is applied, LoadConfigs sets the state to LoadConfig, so Update stops
		// stepping.
		if (currentNum_ >= maxNum_) {
			LoadConfigs();
			return;
		}
		try {
			// Only one entry is applied per frame, so the bar moves between entries, and any
			// exception aborts the whole load.
			ConfigFileManager.GetInstance().UpdateConfig(configJson_.Get(currentNum_));
			IncCurrentNum();
		} catch(Exception e) {
			Debug.Log(e.ToString());
			OnFailLoad();
		}
	}
	
	public virtual void LoadConfigs() {
		state_ = State.LoadConfig;
		try {
			GameModule.LoadA();
			IncCurrentNum();
			StartCoroutine(LoadStep());
		} catch(Exception e) {
			Debug.Log(e.ToString());
			OnFailLoad();
		}
	}
	
	public virtual IEnumerator LoadStep() {
		// Yielding any plain value waits one frame before the next load step.
		yield return 1;
		try {
			GameModule.LoadB();
			IncCurrentNum();
			StartCoroutine(LoadSecStep());
		} catch(Exception e) {
			Debug.Log(e.ToString());
			OnFailLoad();
		}
	}
	
	public virtual IEnumerator LoadSecStep() {
		yield return 1;
		try {
			GameModule.LoadC();
			IncCurrentNum();
			StartCoroutine(LoadThirdStep());
		} catch (Exception e) {
			Debug.Log(e.ToString());
			OnFailLoad();
		}
	}
	
	public virtual IEnumerator LoadThirdStep() {
		yield return 1;
		try {
			GameModule.LoadD();
			IncCurrentNum();
			StartCoroutine(LoadFourStep());
		} catch (Exception e) {
			Debug.Log(e.ToString());
			OnFailLoad();
		}
	}
	
	public virtual IEnumerator LoadFourStep() {
		yield return 1;
		// This step adds no count because the bar is already full: with 3 configs the counter ends
		// at 3 + 4 = 7 of 7.
		OnSuccessLoad();
	}
	
	public virtual void IncCurrentNum() {
		currentNum_++;
		SetProgress();
	}
	
	public virtual void OnSuccessLoad() {
		state_ = State.Finish;
		LoginManager.GetInstance().UpdateState(LoginState.PlayerLogin);
		End();
	}
	
	public virtual void OnFailLoad() {
		state_ = State.Finish;
		// The error dialog is created with no callback.
		UIConfirmController.CreateRootPanel((DefaultFunc)null, 
			LanguageManager.GetInstance().GetText("dialog_config_data_error_notify"));
		LoginManager.GetInstance().UpdateState(LoginState.Idle);
		End();
	}

	private void SetProgress() {
		// With 3 configs and 2 applied, 2 / (3 + 4) ≈ 0.2857, so the label shows 28 because the
		// int cast truncates.
		float unitVal = (float)currentNum_ / (float)(maxNum_ + LOAD_CONFIG_COUNT);
		progress.sliderValue = unitVal;
		NGUIUtility.SetLabelText(((int)(unitVal * 100)).ToString(), progressTxt);
	}
}
