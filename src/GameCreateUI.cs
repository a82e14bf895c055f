/*
 * Runs the character-creation screen: on start it picks a random portrait, hides the play shine
 * and opens the photo list, and on its first resume it slides the head box open and pulses a
 * placeholder prompt in the name field. OnConfirm rejects the placeholder or a name of the wrong
 * length, fades the shine in, and only when that fade ends sends the profile-creation request. A
 * new profile, or an existing one recovered after status 1011 through a login request, ends in
 * OnProfileBuild. OnProfileBuild saves the session, loads player data and slides the box back to
 * the position OpenHeadBox recorded, and only then advances the login state.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using Holoville.HOTween;
using Holoville.HOTween.Plugins;
using Holoville.HOTween.Core;

[Serializable]
public class GameCreateUI : UIComponent {
	public UISprite playShineSprite;
	public Transform playButtonTrans;
	public Transform headPortraitTrans;
	public UIInput nameUIInput;
	public Transform diceTrans;
	public Transform headBoxTrans;
	public Transform headBoxDestTrans;
	/// <summary>
	/// Portrait id chosen for the player; it is sent as the "icon" field and SetPhotoID also copies
	/// it into PlayerInfo.
	/// </summary>
	private int selectPhotoID_;
	/// <summary>
	/// Set once a confirm passes validation and cleared when ConfirmCallback sends the request, so
	/// it blocks repeat confirms only during the one-second shine fade.
	/// </summary>
	private bool isEnter_;
	
	public override void Start () {
		base.Start();
		
		isEnter_ = false;
		
		NGUIUtility.SetLabelText(
			LanguageManager.GetInstance().GetText("dialog_button_play"), playButtonTrans);
		
		nameUIInput.label.text = string.Empty;
		// Unity's integer Random.Range excludes its maximum, so the starting portrait id is 1
		// through 7.
		SetPhotoID(UnityEngine.Random.Range(1, 8));

		HidePlayShine();

		OnSelectPhoto();
	}
	
	public virtual void OnSelectPhoto() {
		PhotoListUI.Create(this);	
	}
	
	/// <summary>
	/// Captured in OpenHeadBox before the box moves; if that never ran, OnProfileBuild tweens back
	/// to the default zero vector.
	/// </summary>
	private Vector3 headBoxOriginPos;	
	private bool isInit_ = false;
	
	public override void OnResume() {
		// OnResume can fire many times, but the head box opens only on the first call.
		if (isInit_) {
			return;
		}
		isInit_ = true;
		
		StartCoroutine(OpenHeadBox());	
	}
	
	public virtual IEnumerator OpenHeadBox() {
		yield return new WaitForSeconds(0.5f);
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.OpenBox);
		headBoxOriginPos = headBoxTrans.transform.localPosition;
		HOTween.To(headBoxTrans, 0.6f
			, new TweenParms().Prop("localPosition", headBoxDestTrans.localPosition)
				.OnComplete(HeadBoxCallback)).Play();
	}
	
	public virtual void HeadBoxCallback() {
		// The prompt doubles as placeholder text, and OnConfirm compares the label against this
		// same localized string to detect that no name was entered.
		nameUIInput.label.text = LanguageManager.GetInstance().GetText("dialog_label_input_name");
		// Pulses the label colour endlessly to 80% alpha and back; OnRandomName and OnTouchInput
		// kill this tween.
		HOTween.To(nameUIInput.label, 1
			, new TweenParms().Prop("color", new Color(1, 1, 1, 0.8f))
			.Loops(-1, LoopType.Yoyo)).Play();
	}
	
	
	
	public virtual void OnRandomName(GameObject clickObject) {
		nameUIInput.label.text = GenName();
		// The pulse may have stopped mid-fade, so alpha is forced back to 1 after the kill.
		HOTween.Kill(nameUIInput.label);
		Color labelColor = nameUIInput.label.color;
		labelColor.a = 1;
		nameUIInput.label.color = labelColor;
	}

	public virtual void OnTouchInput(GameObject clickObject) {
		Debug.Log("OnTouchInput");
		HOTween.Kill(nameUIInput.label);
		nameUIInput.label.color = new Color(0.59607846f, 0.57254905f, 0.53333336f, 1);
	}
	
	public virtual void OnConfirm() {
		if (isEnter_) {
			return;
		}
		
		// The placeholder check runs before the length check, so an untouched field always shows
		// the input-name tip.
		if (LanguageManager.GetInstance().GetText("dialog_label_input_name").Equals(nameUIInput.label.text)) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_input_name_notify"));
			return;
		} else if (!CheckTextLength()) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_name_length_check"));
			return;
		}
		
		isEnter_ = true;
		
		// The shine fades to opaque white over one second, and the request is sent only in its
		// completion callback.
		Sequence sequence = new Sequence();
		sequence.Append(HOTween.To(playShineSprite, 1, new TweenParms().Prop("color",
			UnityEngine.Color.white).OnComplete(ConfirmCallback)));
		sequence.Play();
	}	
	
	private bool CheckTextLength() {
		string text = nameUIInput.label.text;
		int length = HTUtility.CalStandardLength(text);
		// Both bounds are inclusive: a standard length of 2 or 12 passes, while 1 or 13 fails.
		return length <= 12 && length >= 2;
	}

	private void ConfirmCallback() {
		// The shine keeps pulsing between full and half alpha while the reply is pending;
		// FailCallback stops it through HidePlayShine.
		HOTween.To(playShineSprite, 1.0f, new TweenParms().Prop("color", new Color(1, 1, 1, 0.5f))
			.Loops(-1, LoopType.Yoyo)).Play();
		SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_PROFILE_CREATED,
			OnProfileCreated, FailCallback);
		command.AddField("name", nameUIInput.label.text);
		command.UnAddGID();
		command.AddField("loginId", SessionManager.GetInstance().GetLoginId());
		// The account type is concatenated into a string here, whereas CheckUserExist passes it
		// unconverted.
		command.AddField("accountType", GamePlatform.GetInstance().GetAccountType() + "");
		command.AddField("icon", selectPhotoID_);
		command.AddField("shipDef", 1);
		SocketManager.GetInstance().Send(command);
		
		// The flag is cleared as soon as the request is sent, so it does not cover the wait for
		// the server reply.
		isEnter_ = false;
	}

	public virtual void FailCallback(JsonValue jsonData) {
		HidePlayShine();

		// Each of 1020, 1021 and 1022 shows its own localized tip, and 1011 starts a login check;
		// any other code only hides the shine.
		int gameStatus = NetUtility.GetStatusCode(jsonData);
		if (gameStatus == 1020) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_userExisted"));
		} else if (gameStatus == 1021) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_player_name_exist_risk_notify"));
		} else if (gameStatus == 1022) {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_name_length_check"));
		} else if (gameStatus == 1011) {
			/// 由于服务端与客户端存档不能统一，所以当服务端有存档而客户端无存档时
			/// 能够恢复存档。
			CheckUserExist();
		}
	}

	private void CheckUserExist() {
        // Only a success callback is given, so a failed login gets no handling on this screen.
        SocketNetCommand command = new SocketNetCommand(NetProtocol.ON_LOGIN, LoginOver);
		command.UnAddGID();
		command.AddField("accountType", GamePlatform.GetInstance().GetAccountType());
		command.AddField("loginId", SessionManager.GetInstance().GetLoginId());
		command.AddField("isUpdateMac", 1);
		SocketManager.GetInstance().Send(command);
	}

	private void LoginOver(JsonValue jsonData) {
		int exist = jsonData.Get("exist").GetInt();
		// Only exist == 1 rebuilds the profile; any other value leaves the screen as it is, with
		// the shine already hidden.
		if (exist == 1) {
			OnProfileBuild(jsonData);
		}
	}

	public virtual void OnProfileCreated(JsonValue jsonData) {
		// The creation time is recorded only on this new-profile path, not when LoginOver recovers
		// an existing profile.
		SessionManager.GetInstance().SetCreateTime(GameManager.GetInstance().GetCurrentTime());
		OnProfileBuild(jsonData);
	}
	
	public virtual void OnProfileBuild(JsonValue jsonData) {
		SessionManager.GetInstance().Save();
		PlayerInfo.GetInstance().LoadBasic(jsonData);
		PlayerInfo.GetInstance().LoadedPostInit();
		
		AudioManager.GetInstance().PlaySound(AudioManager.SoundType.CloseBox);
		nameUIInput.label.text = string.Empty;
		// The login state changes only after this 0.6-second slide back completes.
		HOTween.To(headBoxTrans, 0.6f, new TweenParms().Prop("localPosition", 
			headBoxOriginPos).OnComplete(OnProfileCreatedCallback)).Play();
	}
	
	public virtual void OnProfileCreatedCallback() {
		LoginManager.GetInstance().UpdateState(LoginState.LoadPlayerData);
	}
	
	public virtual void SetPhotoID(int selectPhotoID) {
		string photoName = GlobalConfig.GetPhotoNameById(selectPhotoID);
		NGUIUtility.SetSprite(photoName, headPortraitTrans);
		selectPhotoID_ = selectPhotoID;
		// Stores the id in both this screen and PlayerInfo so the two stay in step.
		PlayerInfo.GetInstance().SetIcon(selectPhotoID_);
	}

	public virtual int GetPhotoId() {
		return selectPhotoID_;
	}
	
	private void HidePlayShine() {
		// Stops any shine tween, then zeroes only the alpha and keeps the RGB.
		HOTween.Kill(playShineSprite);
		Color shineColor = playShineSprite.color;
		shineColor.a = 0;
		playShineSprite.color = shineColor;
	}
	
	private string GenName() {
        return LanguageManager.GetInstance().GetRandomName();
	}
}
