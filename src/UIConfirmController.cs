/*
 * Builds a modal confirmation dialog from a prefab resource, mounts a caller-supplied content
 * widget into it and stores confirm and cancel callbacks. The text factories create a label from a
 * second resource and pass it to Create. The Root variants then call SetIsHideMaskLayer(true) on
 * the result. Overloads that take an Action or an ICallable convert it with ToFunc first. The
 * dialog's buttons call OnConfirm or OnCancel, which invoke the stored callback with the dialog's
 * GameObject and then call End.
 */
using UnityEngine;

public delegate void DefaultFunc(GameObject obj);

public class UIConfirmController: UIMaskComponent
{
	
	private const string PANELPATH = "GUI/UIConfirmPanel";
	
	private const string NULLTEXTLABEL = "GUI/UINullLabel";
	
	public Transform titleTrans;
	public Transform enterTrans;
	public Transform cancelTrans;
	public Transform mountTrans;
	
	public GameObject enterButtonObj;
	public GameObject closeButtonObj;
	
	protected DefaultFunc confirmFun_;
	protected DefaultFunc cancelFun_;
	
	public static UIConfirmController Create(DefaultFunc confirmFun,DefaultFunc cancelFun,GameObject mountWidget,bool isInfo)
	{
		
		var  root = (GameObject)Instantiate(Resources.Load(PANELPATH,typeof(GameObject)));
		root.transform.localScale = new Vector3(1,1,1);
		root.transform.localPosition = new Vector3(0,0,0);
		
		var controller = root.GetComponent<UIConfirmController>();
		
		controller.confirmFun_ = confirmFun;
		controller.cancelFun_ = cancelFun;
			
		// The info layout hides the close button and centres the enter button by setting its x to
		// 0, keeping its y and z.
		if(isInfo)
		{
			NGUITools.SetActive(controller.closeButtonObj,false);
			int x = 0;
			Vector3 enterSourcePos_ = controller.enterButtonObj.transform.localPosition;
			
			enterSourcePos_.x = x;
			controller.enterButtonObj.transform.localPosition = enterSourcePos_;
		}
		
		// Reparenting keeps the world transform and so changes the local scale; the saved scale is
		// written back after the move.
		var mountScale = mountWidget.transform.localScale;
		
		mountWidget.transform.parent = root.transform;
		// The content goes to the mount point's local position, then its z is set to -10.
		mountWidget.transform.localPosition = controller.mountTrans.localPosition;
		int z = -10;
		var mountSourcePos_ = mountWidget.transform.localPosition;
		
		mountSourcePos_.z = z;
		
		mountWidget.transform.localPosition = mountSourcePos_;
		mountWidget.transform.localScale = mountScale;
		
		controller.Init();
		// Create always passes false; the Root factories then overwrite this with true.
		controller.SetIsHideMaskLayer(false);
		return controller;
	}
	
	
	public static UIConfirmController CreateInfoPanel(DefaultFunc confirmFun,string text)
	{
		
		var textLabel = (GameObject)Instantiate(Resources.Load(NULLTEXTLABEL,typeof(GameObject)));
		
		UILabel uiLabel = (UILabel) textLabel.transform.GetComponent(typeof(UILabel));
		
		uiLabel.text	= text;
		
		return UIConfirmController.Create(confirmFun,null,textLabel,true);
	}
	
	public static UIConfirmController CreateRootPanel(DefaultFunc confirmFun,string text)
	{
		var confirmController = CreateInfoPanel(confirmFun,text);
		confirmController.SetIsHideMaskLayer(true);
		
		return confirmController;
	}
	
	
	
	public static UIConfirmController CreateWithText(DefaultFunc confirmFun,DefaultFunc cancelFun,string text)
	{
		var textLabel = (GameObject)Instantiate(Resources.Load(NULLTEXTLABEL,typeof(GameObject)));
		
		
		UILabel uiLabel = (UILabel) textLabel.transform.GetComponent(typeof(UILabel));
		
		uiLabel.text	= text;
		
		bool isInfo = false;
		// The info layout is used only when both callbacks are null; a lone cancel callback keeps
		// the two-button layout.
		if(confirmFun == null && cancelFun==null)
			isInfo = true;
		
		
	
		return UIConfirmController.Create(confirmFun,cancelFun,textLabel,isInfo);
	}
	
	
	public static UIConfirmController CreateRootText(DefaultFunc confirmFun,DefaultFunc cancelFun,string text)
	{
		var confirmController = CreateWithText(confirmFun,cancelFun,text);
		confirmController.SetIsHideMaskLayer(true);
		
		return confirmController;
	}
	
	
	/// <summary>
	/// The same dialogs for callers that hand a parameterless method or a callable; the button's
	/// GameObject is not passed to a parameterless method.
	/// </summary>
	public static UIConfirmController CreateRootPanel(System.Action confirmFun,string text)
	{
		return CreateRootPanel(ToFunc(confirmFun),text);
	}
	
	public static UIConfirmController CreateWithText(System.Action confirmFun,DefaultFunc cancelFun,string text)
	{
		return CreateWithText(ToFunc(confirmFun),cancelFun,text);
	}
	
	public static UIConfirmController CreateWithText(Boo.Lang.ICallable confirmFun,DefaultFunc cancelFun,string text)
	{
		return CreateWithText(ToFunc(confirmFun),cancelFun,text);
	}
	
	public static UIConfirmController CreateRootText(Boo.Lang.ICallable confirmFun,DefaultFunc cancelFun,string text)
	{
		return CreateRootText(ToFunc(confirmFun),cancelFun,text);
	}
	
	/// <summary>
	/// Null stays null, so a dialog without callbacks keeps the info layout.
	/// </summary>
	public static DefaultFunc ToFunc(System.Action action)
	{
		if(action == null)
			return null;
		// The wrapper drops the GameObject argument, because an Action takes none.
		return delegate(GameObject obj) { action(); };
	}
	
	/// <summary>
	/// The callable gets the button's GameObject as its only argument.
	/// </summary>
	public static DefaultFunc ToFunc(Boo.Lang.ICallable callable)
	{
		if(callable == null)
			return null;
		return delegate(GameObject obj) { callable.Call(new object[] { obj }); };
	}
	
	public virtual void Init()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_confirm_title"),titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"),enterTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"),cancelTrans);
	}
	
	
	/// <summary>
	/// The callback runs before End, so it can still use the dialog's GameObject.
	/// </summary>
	public virtual void OnConfirm()
	{
		if(confirmFun_!=null)
			confirmFun_(gameObject);
		
		End();
	}
	
	public virtual void OnCancel()
	{
		
		if(cancelFun_!=null)
			cancelFun_(gameObject);
		End();
	}
	
}
