/*
 * A scene singleton that drives login as a state machine. Init fills a table mapping each
 * LoginState to its StateAction and then enters Init. Update forwards every frame to the current
 * action. UpdateState calls OnExit on the old action before OnEnter on the new one. Other code
 * reaches it through GetInstance once Awake has stored the instance, and calls the Refresh methods
 * to copy the notice, login name and server name from SessionManager into NGUI labels.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class LoginManager : MonoBehaviour
{
	/// <summary>
	/// RefreshPlayerName cuts longer names to this many characters, so a 15-character name shows
	/// only its first 12.
	/// </summary>
	const int						LOGIN_NAME_LENGTH			= 12;
	
	public Transform				playerNameTrans;
	public Transform				serverNameTrans;
	public Transform				noticeTrans;
	public UIDraggablePanel			noticeDragPanel;

	Dictionary<LoginState, StateAction>	stateActions_;
	LoginState						currentState_;
	StateAction						currentStateAction_;
		
	static LoginManager				instance_;

	public LoginManager ()
	{
		stateActions_				= new Dictionary<LoginState, StateAction>();
	}
	
	public static LoginManager GetInstance ()
	{
		return instance_;
	}

	public virtual void Awake ()
	{
		if (instance_)
		{
			Debug.LogError("Constructor twice!!!");
		}
		
		instance_					= this;
	}
	
	public virtual void Start ()
	{
		// Acts on the registered instance, which is the last one whose Awake ran.
		instance_.Init();
	}

	public virtual void Init ()
	{
		stateActions_[LoginState.Init]				= new InitStateAction();
		stateActions_[LoginState.VersionCheck]		= new VersionCheckStateAction();
		stateActions_[LoginState.ServerMaintain]	= new ServerMaintainStateAction();
		stateActions_[LoginState.LoadServer]		= new LoadServerStateAction();
		stateActions_[LoginState.Login]				= new LoginStateAction();
		stateActions_[LoginState.LoginFinish]		= new LoginFinishStateAction();
		stateActions_[LoginState.Idle]				= new IdleStateAction();
		
		stateActions_[LoginState.SwitchAccount]		= new SwitchAccountStateAction();
		stateActions_[LoginState.SyncConfig]		= new SyncConfigStateAction();
		stateActions_[LoginState.PlayerLogin]		= new PlayerLoginStateAction();
		stateActions_[LoginState.LoadPlayerData]	= new LoadPlayerDataStateAction();
			
		UpdateState(LoginState.Init);
	}
	
	public virtual void Update ()
	{
		if (currentStateAction_ != null)
		{
			currentStateAction_.Update();
		}
	}
	
	public virtual void UpdateState (LoginState state)
	{
		if (currentStateAction_ != null)
		{
			currentStateAction_.OnExit();
		}
		
		currentState_				= state;
		// A state with no entry here throws KeyNotFoundException, so every state passed in must be
		// registered in Init.
		currentStateAction_			= stateActions_[currentState_];
		currentStateAction_.OnEnter();
	}
	
	public virtual void RefreshNotice ()
	{
		NGUIUtility.SetLabelText(SessionManager.GetInstance().GetNotice(), noticeTrans);
		noticeDragPanel.ResetPosition();
	}
	
	public virtual void RefreshPlayerName ()
	{
		string strPlayerName			= SessionManager.GetInstance().GetLoginName();
		if (strPlayerName.Length > LOGIN_NAME_LENGTH)
		{
			strPlayerName				= strPlayerName.Substring(0, LOGIN_NAME_LENGTH);
		}
		
		NGUIUtility.SetLabelText(strPlayerName, playerNameTrans);
	}
	
	public virtual void RefreshServerName ()
	{
		NGUIUtility.SetLabelText(SessionManager.GetInstance().GetCurrentServerName(), serverNameTrans);
	}
	
	public virtual bool IsIdleState ()
	{
		return currentState_ == LoginState.Idle;
	}	
	
	public virtual void SendObjectMessage(string method)
	{
		this.gameObject.SendMessage(method);
	}
}
