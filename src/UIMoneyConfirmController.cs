/*
 * Asks for confirmation before a money-spending action and offers a check box to stop asking for
 * that key. Create first consults SessionManager.IsMoneyNotify for the key. When that is false, no
 * dialog is built: the confirm callback runs at once with a null GameObject. Otherwise the prefab
 * is created and Init fills in the localized texts. OnConfirm records the current time for the key
 * when the box is ticked, and both buttons close through EndWithMask.
 */
using UnityEngine;

public class UIMoneyConfirmController: UIMaskComponent
{
	private const string GUI_PATH = "GUI/UIMoneyConfirmPanel";
	private const string CHOICE_NORMAL = "choice_normal";
	private const string CHOICE_SELECTED = "choice_selected";
	
	
	public Transform titleTrans;
	public Transform enterTrans;
	public Transform cancelTrans;
	
	public GameObject moneyNotifyObj;
	
	public Transform choiceTrans;
	public Transform choiceContentTrans;
	
	public Transform contentTrans;
	
	
	
	protected DefaultFunc confirmFun_;
	protected DefaultFunc cancelFun_;
	
	protected string key_;
	
	private bool isChoose_;
	
	public static UIMoneyConfirmController Create(string key,DefaultFunc confirmFun,DefaultFunc cancelFun,string content)
	{
		
		// Callers must cope with a null result here, and the confirm callback must cope with a
		// null argument.
		if(!SessionManager.GetInstance().IsMoneyNotify(key))
		{
			if(confirmFun!=null)
				confirmFun(null);
			
			return null;
		}
			
		var  root = (GameObject)Instantiate(Resources.Load(GUI_PATH,typeof(GameObject)));
		
		var controller = root.GetComponent<UIMoneyConfirmController>();
		
		controller.Init(key,confirmFun,cancelFun,content);
		
		return controller;
	}
	
	
	public static UIMoneyConfirmController Create(string key,System.Action confirmFun,DefaultFunc cancelFun,string content)
	{
		return Create(key,UIConfirmController.ToFunc(confirmFun),cancelFun,content);
	}
	
	public static UIMoneyConfirmController Create(string key,Boo.Lang.ICallable confirmFun,DefaultFunc cancelFun,string content)
	{
		return Create(key,UIConfirmController.ToFunc(confirmFun),cancelFun,content);
	}
	
	
	public virtual void Init(string key,DefaultFunc confirmFun,DefaultFunc cancelFun,string content)
	{
		confirmFun_ = confirmFun;
		cancelFun_ = cancelFun;
		key_ = key;
	
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_confirm_title"),titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"),enterTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"),cancelTrans);
		
		isChoose_ = false;
		
		// Create only calls Init after this check has passed, so from Create the notify text is
		// always shown; the hide branch runs only if Init is called directly.
		if(!SessionManager.GetInstance().IsMoneyNotify(key_))
		{
			NGUITools.SetActive(moneyNotifyObj,false);
		}
		else
		{
			
			// The localized template gets SessionManager.LIMIT_MONEY_NOTIFY_HOUR as its {0}
			// argument.
			NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_money_consume_notify"),SessionManager.LIMIT_MONEY_NOTIFY_HOUR),choiceContentTrans);
		}
	
		NGUIUtility.SetLabelText(content,contentTrans);
	}
	
	/// <summary>
	/// Flips the check box and its sprite; every dialog starts unticked because Init resets the
	/// flag.
	/// </summary>
	public virtual void OnChoose()
	{
		if(isChoose_)
		{
			isChoose_ = false;	
			NGUIUtility.SetSprite(CHOICE_NORMAL,choiceTrans);
		}
		else
		{
			isChoose_ = true;	
			NGUIUtility.SetSprite(CHOICE_SELECTED,choiceTrans);
		}
	}
	
	public virtual void OnConfirm()
	{
		
		// Only confirming stores the choice; cancelling with the box ticked records nothing.
		if(isChoose_)
		{
			
			// The game time is truncated to int before it is stored under the key, and the session
			// is saved right away.
			SessionManager.GetInstance().SetMoneyNotifyTime(key_,(int)GameManager.GetInstance().GetCurrentTime());
			SessionManager.GetInstance().Save();
		}
		
		if(confirmFun_!=null)
			confirmFun_(gameObject);
		
		EndWithMask();
	}
	
	public virtual void OnCancel()
	{
		if(cancelFun_!=null)
			cancelFun_(gameObject);
		
		EndWithMask();
	}
	
}
