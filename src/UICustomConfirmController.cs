/*
 * A confirm dialog built from any prefab the caller passes, which must carry this component. It
 * stores the callbacks, writes the text into contentLabel and sets the mask flag. The buttons call
 * OnConfirm or OnCancel, which run the stored callback with the dialog's GameObject and then End.
 */
using UnityEngine;

public class UICustomConfirmController: UIMaskComponent
{
	
	public UILabel contentLabel;

	protected DefaultFunc confirmFun_;
	protected DefaultFunc cancelFun_;
	public bool isMaskPostClose;
	
	public static UICustomConfirmController Create(GameObject prePanel,DefaultFunc confirmFun,DefaultFunc cancelFun,string text)
	{
		
		var  root = (GameObject)Instantiate(prePanel);
		
		var controller = root.GetComponent<UICustomConfirmController>();
		
		controller.Init(confirmFun,cancelFun,text);
		
		return controller;
	}
	
	
	public static UICustomConfirmController Create(GameObject prePanel,System.Action confirmFun,System.Action cancelFun,string text)
	{
		return Create(prePanel,UIConfirmController.ToFunc(confirmFun),UIConfirmController.ToFunc(cancelFun),text);
	}
	
	
	public virtual void Init(DefaultFunc confirmFun,DefaultFunc cancelFun,string text)
	{
		confirmFun_ = confirmFun;
		cancelFun_ = cancelFun;
		contentLabel.text = text;
		
		// With isMaskPostClose set, this passes false; when it is clear, it passes true.
		SetIsHideMaskLayer(!isMaskPostClose);
	}
	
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
