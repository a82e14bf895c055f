/*
 * Builds an options dialog whose item rows come from configuration. The config string is unescaped
 * and parsed as a JSON array, each entry becomes a VelneViaOptionItem kept in items_, and AddItem
 * shows it in the matching slot of itemObjs. The handlers OnItemA to OnItemE pass a slot index
 * that ItemHandler uses to find the item and open its URL. The music and sound toggles save
 * through SessionManager and refresh their buttons.
 */
using UnityEngine;
using System.Collections.Generic;
#pragma warning disable 0219
#pragma warning disable 0162
#pragma warning disable 0168
#pragma warning disable 0618
#pragma warning disable 0169
public  class VelneViaOptionController : UIRootComponent 
{
	[System.NonSerialized]
	private  const string GUI_PATH="GUI/VelneviaOptionPanel";

	/// <summary>
	/// Number of item slots; entries past it are kept in items_ but get no slot.
	/// </summary>
	[System.NonSerialized]
	private  const int MAX_SIZE=5;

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
	private  const string VALUE_NAME="Value";

	[System.NonSerialized]
	private  const string SPRITE_CHOOSE_OPEN="choose_open";

	[System.NonSerialized]
	private  const string SPRITE_CHOOSE_CLOSE="choose_close";

	public  Transform tilteTrans;

	public  Transform contentALabelTrans;

	public  Transform contentAValueTrans;

	public  Transform accountLabelTrans;

	public  GameObject musicButtonObj;

	public  GameObject soundButtonObj;

	public  GameObject[] itemObjs;

	public  Transform versionLabelTrans;

	/// <summary>
	/// Parsed config entries in JSON order, indexed the same way as the slots.
	/// </summary>
	private  List<VelneViaOptionItem> items_;

	private  int currentIndex_;
	
	public  VelneViaOptionController()
	{
		itemObjs=new GameObject[MAX_SIZE];
		items_=new List<VelneViaOptionItem>();
	}
	
	public static new VelneViaOptionController Create()
	{
		GameObject go=((GameObject)Object.Instantiate(Resources.Load(GUI_PATH)));
		VelneViaOptionController c=((VelneViaOptionController)go.GetComponent(typeof(VelneViaOptionController)));
		c.Init();
		return c;
	}
	
	public virtual  void  Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_option_title"),tilteTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("dialog_label_option_content_label_player_id")),contentALabelTrans);
		NGUIUtility.SetLabelText(string.Format(LOGIN_ID_LABEL_FORMAT,PlayerInfo.GetInstance().GetUserId(),SessionManager.GetInstance().GetCurrentServerName()),contentAValueTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_option_item_login"),accountLabelTrans);
		RefreshMusicButton();
		RefreshSoundButton();
		// All slots are hidden first, so only entries actually added become visible, and none at
		// all when social features are off.
		ResetItemObjs();
		if(SessionManager.GetInstance().IsOpenSocial())
		{
			// The settings are stored escaped, so they are unescaped before parsing; a null or
			// JSON-null result leaves every slot hidden.
			JsonValue jsonData=JsonUtility.ToObject(JsonUtility.UnEscapeJavascriptString(GlobalConfigManager.VelneViaOptionSettings));
			if(!(jsonData==null) && !jsonData.IsNull())
			{
				for(int i=0;i<(((JsonValue)jsonData)).GetLength();++i)
				{
					VelneViaOptionItem item=new VelneViaOptionItem();
					item.Init(jsonData.Get(i));
					items_.Add(item);
					AddItem(item.GetLabel(),item.GetValue());
				}
			}
		}
		NGUIUtility.SetLabelText(string.Format(VERSION_LABEL_FORMAT,"1.5"),versionLabelTrans);
	}
	
	public virtual  void  OnMusic()
	{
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
	
	public virtual  void  OnItemE()
	{
		ItemHandler(4);
	}
	
	private  void  ResetItemObjs()
	{
		for(int i=0;i<MAX_SIZE;++i)
		NGUITools.SetActive(itemObjs[i],false);
	}
	
	private  void  AddItem(string label,string value)
	{
		// Past MAX_SIZE the call is ignored, though Init has already added the item to items_.
		if(currentIndex_>=MAX_SIZE)
		return;
		GameObject itemObj=itemObjs[currentIndex_];
		// An entry with an empty label keeps its slot hidden but still advances currentIndex_, so
		// slot indices stay equal to items_ indices.
		if(!string.IsNullOrEmpty(label))
		{
			NGUIUtility.SetLabelText(label,itemObj.transform.FindChild(LABEL_NAME));
			Transform valueTrans=itemObj.transform.FindChild(VALUE_NAME);
			// The Value child is optional; rows without one show only the label.
			if(valueTrans!=null)
			NGUIUtility.SetLabelText(value,valueTrans);
			NGUITools.SetActive(itemObj,true);
		}
		else
		NGUITools.SetActive(itemObj,false);
		currentIndex_++;
	}
	
	private  void  ItemHandler(int key)
	{
		// Keys past the parsed entries, as when nothing was loaded, do nothing.
		if(key<items_.Count)
		{
			VelneViaOptionItem item=items_[key];
			string itemURL=item.GetURL();
			// The URL opens only when it is set and MobileSDK reports it is initialized.
			if(!string.IsNullOrEmpty(itemURL) && MobileSDK.IsInit())
			MobileSDK.GoURL(itemURL);
		}
	}
	
	public virtual  void  OnAccount()
	{
		// Logout runs only after the player confirms in the dialog.
		UIConfirmController.CreateWithText(OnAccountCallback,null,LanguageManager.GetInstance().GetText("dialog_account_logout_notify"));
	}
	
	public virtual  void  OnAccountCallback()
	{
		NavigatorManager.GetInstance().Logout();
	}
	
	private  void  RefreshMusicButton()
	{
		// Each toggle button is shown only while its setting is on.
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
