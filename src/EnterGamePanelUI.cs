/*
 * Drives the login screen's enter-game panel: it localizes its labels, slides six edge pieces into
 * place on the next frame, and handles the enter, server-switch and account-switch buttons.
 * Pressing enter fades a foreground sprite to white and checks the selected server when the fade
 * completes. A missing, deleted or maintained server shows a tip and resets the button; otherwise
 * the sprite pulses and the login state moves to config sync. ResetEnterGameButton clears the
 * isEnter_ flag and the sprite's tweens together, and it runs at start, on EnterState and after a
 * failed check.
 */
using UnityEngine;
using Holoville.HOTween;

public class EnterGamePanelUI : UIComponent
{
	public Transform nameLabelTrans;
	public Transform serverLabelTrans;
	public Transform accountButtonLabel;
	public Transform serverButtonLabel;
	public UISprite enterGameForeground;
	/// <summary>
	/// True from the first accepted press until ResetEnterGameButton runs; it blocks repeated
	/// presses during the fade.
	/// </summary>
	private bool isEnter_ = false;

	public Transform topTrans;
	public Transform topDestTrans;
	public Transform topLeftTrans;
	public Transform topLeftDestTrans;
	public Transform topRightTrans;
	public Transform topRightDestTrans;
	public Transform bottomTrans;
	public Transform bottomDestTrans;
	public Transform bottomLeftTrans;
	public Transform bottomLeftDestTrans;
	public Transform bottomRightTrans;
	public Transform bottomRightDestTrans;
	
	private const float ANIMATION_TIME = 1.25f;

	public override void Start ()
	{
		// Marked as a root UI before base.Start() runs.
		isRootUI_ = true;
		base.Start();
		SetIsMaskInput(false);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_user_name"), nameLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_server_name"), serverLabelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_account_switch"), accountButtonLabel);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_server_switch"), serverButtonLabel);
		ResetEnterGameButton();
	}

	public override void NextFrame()
	{
		PlayAnimation();
	}
	
	/// <summary>
	/// All six pieces move together over ANIMATION_TIME to the world positions of their destination
	/// markers.
	/// </summary>
	private void PlayAnimation()
	{
		HOTween.To(topTrans,ANIMATION_TIME, new TweenParms().Prop("position",topDestTrans.position)).Play();
		HOTween.To(topLeftTrans,ANIMATION_TIME, new TweenParms().Prop("position",topLeftDestTrans.position)).Play();
		HOTween.To(topRightTrans,ANIMATION_TIME, new TweenParms().Prop("position",topRightDestTrans.position)).Play();
		HOTween.To(bottomTrans,ANIMATION_TIME, new TweenParms().Prop("position",bottomDestTrans.position)).Play();
		HOTween.To(bottomLeftTrans,ANIMATION_TIME, new TweenParms().Prop("position",bottomLeftDestTrans.position)).Play();
		HOTween.To(bottomRightTrans,ANIMATION_TIME, new TweenParms().Prop("position",bottomRightDestTrans.position)).Play();
	}
	
	public virtual void EnterState ()
	{
		ResetEnterGameButton();
	}		
	
	public virtual void OnEnterGame(GameObject target)
	{
		// A press is ignored unless the login manager is idle and no enter is already in progress.
		if(LoginManager.GetInstance().IsIdleState()==false)		return;
		if(isEnter_ == true) return;
		isEnter_ = true;
		Sequence sequence = new Sequence();	
		sequence.Append(HOTween.To(enterGameForeground, 1f, new TweenParms().Prop("color",Color.white).OnComplete(EnterGameCallback)));
		sequence.Play();	
	}
	
	public virtual void EnterGameCallback()
	{
		if(SessionManager.GetInstance().HasCurrentServer() == false)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_select"));
			ResetEnterGameButton();
		}
		else if(SessionManager.GetInstance().GetCurrentServer().IsDeleted() == true)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_deleted"));
			ResetEnterGameButton();
		}
		else if(SessionManager.GetInstance().GetCurrentServer().IsMaintain() == true)
		{
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_server_maintain"));
			ResetEnterGameButton();
		}
		else
		{
			// Pulses the alpha between white and half-transparent without end; only the Kill in
			// ResetEnterGameButton stops it.
			HOTween.To(enterGameForeground, 1f, new TweenParms().Prop("color",new Color(1, 1, 1, 0.5f)).Loops(-1,LoopType.Yoyo)).Play();	
			LoginManager.GetInstance().UpdateState(LoginState.SyncConfig);
		}
	}
	
	private void ResetEnterGameButton()
	{
		// Kills any fade or pulse first, so no tween overwrites the alpha set below.
		HOTween.Kill(enterGameForeground);
		Color color = enterGameForeground.color;
		color.a = 0;
		enterGameForeground.color = color;
		isEnter_ = false;
	}
	
	public virtual void OnServerSwitch(GameObject target)
	{
		SelectServerController.Create();
	}
	
	public virtual void OnAccountSwitch(GameObject target)
	{
		LoginManager.GetInstance().UpdateState(LoginState.SwitchAccount);
		
	}
	
	public virtual void OnUnload()
	{
		// Releases unreferenced assets, then forces a managed garbage collection.
		Resources.UnloadUnusedAssets();
		Debug.Log("unload now");
		System.GC.Collect();
	}
}
