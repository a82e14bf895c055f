/*
 * Builds the options dialog: localized labels for player id, QQ group and email, music and sound
 * toggles, and up to four item buttons. Init fills item slots in order through AddItem, which
 * stores each callback in itemFuncMap_ under its slot index. The fixed handlers OnItemA to OnItemD
 * look that index up and call the callback. The toggles write through SessionManager, save, then
 * refresh their on-state buttons.
 */
using UnityEngine;
using System.Collections.Generic;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class OptionController : UIRootComponent 
{
	[System.NonSerialized]
	private  const string GUI_PATH="GUI/OptionPanel";

	[System.NonSerialized]
	private  const string LABEL_FORMAT="{0}:";

	[System.NonSerialized]
	private  const string LOGIN_ID_LABEL_FORMAT="{0}({1})";

	[System.NonSerialized]
	private  const string VERSION_LABEL_FORMAT="v{0}";

	[System.NonSerialized]
	private  const string DEV_VERSION_LABEL_FORMAT="{0}:{1} v{2} {3}";

	[System.NonSerialized]
	private  const string LABEL_NAME="Label";

	[System.NonSerialized]
	private  const string SPRITE_CHOOSE_OPEN="choose_open";

	[System.NonSerialized]
	private  const string SPRITE_CHOOSE_CLOSE="choose_close";

	public  Transform tilteTrans;

	public  Transform contentALabelTrans;

	public  Transform contentAValueTrans;

	public  Transform contentBLabelTrans;

	public  Transform contentBValueTrans;

	public  Transform contentCLabelTrans;

	public  Transform contentCValueTrans;

	public  GameObject musicButtonObj;

	public  GameObject soundButtonObj;

	public  GameObject[] itemObjs;

	public  Transform versionLabelTrans;

	/// <summary>
	/// Maps an item slot index to the callback run when that slot's button is pressed.
	/// </summary>
	private  Dictionary<int,Boo.Lang.ICallable> itemFuncMap_;

	/// <summary>
	/// Next free slot in itemObjs; AddItem advances it.
	/// </summary>
	private  int currentIndex_;
	
	public  OptionController()
	{
		// Created in the constructor so AddItem can write to it as soon as Init runs.
		itemFuncMap_=new Dictionary<int,Boo.Lang.ICallable>();
	}
	
	public static new OptionController Create()
	{
		GameObject go=((GameObject)Object.Instantiate(Resources.Load(GUI_PATH)));
		OptionController c=((OptionController)go.GetComponent(typeof(OptionController)));
		c.Init();
		return c;
	}
	
	public virtual  void  Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_option_title"),tilteTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("dialog_label_option_content_label_player_id")),contentALabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("dialog_label_option_content_label_qq")),contentBLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("dialog_label_option_content_label_email")),contentCLabelTrans);
		// Shows the user id followed by the server name in parentheses, e.g. 12345(S1).
		NGUIUtility.SetLabelText(string.Format(LOGIN_ID_LABEL_FORMAT,PlayerInfo.GetInstance().GetUserId(),SessionManager.GetInstance().GetCurrentServerName()),contentAValueTrans);
		NGUIUtility.SetLabelText(GlobalConfigManager.QqGroup,contentBValueTrans);
		NGUIUtility.SetLabelText(GlobalConfigManager.Email,contentCValueTrans);
		RefreshMusicButton();
		RefreshSoundButton();
		// The two common items take slots 0 and 1 and the platform items, when present, take 2 and
		// 3; slots past the filled ones get no callback.
		AddItem(LanguageManager.GetInstance().GetText("dialog_label_option_item_login"),new CallableAdapter(OnAccount));
		AddItem(LanguageManager.GetInstance().GetText("dialog_label_option_item_service"),new CallableAdapter(OnService));
		if(GamePlatform.GetInstance().IsNDPlatform())
		{
			AddItem(LanguageManager.GetInstance().GetText("dialog_label_option_item_nd_bbs"),new CallableAdapter(OnNDBBS));
			AddItem(LanguageManager.GetInstance().GetText("dialog_label_option_item_nd_platform"),new CallableAdapter(OnPlatform));
		}
		NGUIUtility.SetLabelText(string.Format(VERSION_LABEL_FORMAT,"1.5"),versionLabelTrans);
	}
	
	public virtual  void  OnMusic()
	{
		// Switching music also starts or stops playback at once, unlike sound, which only flips
		// the saved flag.
		if(SessionManager.GetInstance().IsMusicOn())
		{
			SessionManager.GetInstance().SetMusicOn(false);
			AudioManager.GetInstance().StopMusic();
		}
		else
		{
			SessionManager.GetInstance().SetMusicOn(true);
			AudioManager.GetInstance().PlayMainMusic();
		}
		SessionManager.GetInstance().Save();
		RefreshMusicButton();
	}
	
	public virtual  void  OnSound()
	{
		SessionManager.GetInstance().SetSoundOn(!SessionManager.GetInstance().IsSoundOn());
		SessionManager.GetInstance().Save();
		RefreshSoundButton();
	}
	
	public virtual  void  OnItemA()
	{
		ItemHandler(0);
	}
	
	public virtual  void  OnItemB()
	{
		ItemHandler(1);
	}
	
	public virtual  void  OnItemC()
	{
		ItemHandler(2);
	}
	
	public virtual  void  OnItemD()
	{
		ItemHandler(3);
	}
	
	/// <summary>
	/// Fills the next slot's Label child, records the callback and shows the slot; itemObjs needs
	/// an entry for every call.
	/// </summary>
	private  void  AddItem(string label,Boo.Lang.ICallable callback)
	{
		GameObject itemObj=itemObjs[currentIndex_];
		NGUIUtility.SetLabelText(label,itemObj.transform.FindChild(LABEL_NAME));
		itemFuncMap_[currentIndex_]=callback;
		NGUITools.SetActive(itemObj,true);
		currentIndex_++;
	}
	
	private  void  ItemHandler(int key)
	{
		Boo.Lang.ICallable func=null;
		// A slot without a callback leaves func null, so pressing it does nothing.
		itemFuncMap_.TryGetValue(key,out func);
		if(!(func==null))
		func.Call(new object[0]);
	}
	
	public virtual  void  OnAccount()
	{
		// Logout runs only if the player confirms; null is passed for the other choice.
		UIConfirmController.CreateWithText(OnAccountCallback,null,LanguageManager.GetInstance().GetText("dialog_account_logout_notify"));
	}
	
	public virtual  void  OnAccountCallback()
	{
		NavigatorManager.GetInstance().Logout();
	}
	
	public virtual  void  OnService()
	{
		GamePlatform.GetInstance().UserFeedBack();
	}
	
	public virtual  void  OnNDBBS()
	{
		GamePlatform.GetInstance().EnterAppBBS();
	}
	
	public virtual  void  OnPlatform()
	{
		GamePlatform.GetInstance().EnterPlatform();
	}
	
	/// <summary>
	/// The music button object is shown only while music is on; the sound button works the same
	/// way.
	/// </summary>
	private  void  RefreshMusicButton()
	{
		NGUITools.SetActive(musicButtonObj,SessionManager.GetInstance().IsMusicOn());
	}
	
	private  void  RefreshSoundButton()
	{
		NGUITools.SetActive(soundButtonObj,SessionManager.GetInstance().IsSoundOn());
	}
	
	public virtual  void  OnClose()
	{
		End();
	}
}
