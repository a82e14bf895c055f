/*
 * Purchase confirmation panel for a requirement's price. Init hides the panel by zeroing its alpha
 * and fills the prompt with the money type name, the amount and the product name. NextFrame then
 * fades it in over 0.3 s after one more frame. OnClose fades it out and calls End once the fade
 * completes.
 */
using UnityEngine;
using System.Collections;
using System;
using Holoville.HOTween;

[System.Serializable]
public class RequireBuyPanel : UIComponent {
	
	public UILabel requireLabel_;
	public UILabel buyLabel_;
	public UILabel closeLabel_;
	
	protected RequireConfig requireConfig_;
	protected UIPanel panel_;
	
	public virtual void Init( RequireConfig requireConfig ) {
		panel_ = gameObject.GetComponent<UIPanel>();
		panel_.alpha = 0;
		requireConfig_ = requireConfig;
		
		//Label
		string rawString = LanguageManager.GetInstance().GetText("dialog_product_buy_confirm");
		string moneyName = MoneyTypeHelper.GetMoneyTypeName(requireConfig_.moneyType_);
		requireLabel_.text = string.Format( rawString, moneyName, requireConfig_.moneyCount_.ToString(), GetProductName() ) ;
		buyLabel_.text = LanguageManager.GetInstance().GetText("dialog_suit_button_buy");
		closeLabel_.text = LanguageManager.GetInstance().GetText("dialog_button_close");
	}
	
	public override void NextFrame() {
		StartCoroutine( PlayAnimation() );
	}
	
	public virtual System.Collections.IEnumerator PlayAnimation() {
		yield return 1;
		
		HOTween.To( panel_, 0.3f, new TweenParms().Prop( "alpha", 1) ).Play();	
		
	}
	
	/// <summary>
	/// The base version returns an empty name; derived panels override it to fill the third
	/// argument of the prompt.
	/// </summary>
	protected virtual string GetProductName() {	
		return string.Empty;
	}
	
	//Button-------------------------------------------------------------------
	public virtual void OnClose() {
		HOTween.To( panel_, 0.3f, new TweenParms().Prop( "alpha", 0 ).OnComplete( End ) ).Play();	
	}
	
}
