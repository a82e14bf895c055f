/*
 * Shows the conditions a requirement config sets: minimum level, VIP level, a story stage and a
 * currency cost. Create instantiates the prefab and runs Init on the copy. Init hides every label
 * group, shows the one matching the requirement count and fills its labels in a fixed order,
 * marking unmet conditions red. NextFrame fades the panel in after a frame, and OnClick fades it
 * out before calling End.
 */
using UnityEngine;
using System.Collections;
using System;
using Object = UnityEngine.Object;
using Holoville.HOTween;

[System.Serializable]
public class RequireDetailPanel : UIComponent {
	//REQUIRE STUFFS------------------------------------------------
	public GameObject requireLabelsObj_;
	public GameObject requireLabels2Obj_;
	public GameObject requireLabels3Obj_;
	public UILabel[] requireLabels1_;
	public UILabel[] requireLabels2_;
	public UILabel[] requireLabels3_;
	protected UIPanel panel;
	
	protected RequireConfig requireConfig_;
	
	/// <summary>
	/// Init runs before returning, so the new panel comes back already filled but with alpha 0.
	/// </summary>
	public static RequireDetailPanel Create( GameObject prePanel, RequireConfig requireConfig ) {
		GameObject NewObj = (GameObject)Object.Instantiate(prePanel);
		RequireDetailPanel detailReqPanel = (RequireDetailPanel)NewObj.GetComponent(typeof(RequireDetailPanel));
		detailReqPanel.Init(requireConfig);
		return detailReqPanel;
	}

	public virtual void Init( RequireConfig requireConfig ) {
		panel = gameObject.GetComponent<UIPanel>();
		panel.alpha = 0;
		requireConfig_ = requireConfig;
		
		int count = GetRequireCount( requireConfig_ );
		UILabel[] labelArray = requireLabels3_;
		
		requireLabelsObj_.SetActive(false);
		requireLabels2Obj_.SetActive(false);
		requireLabels3Obj_.SetActive(false);
		
		// Counts other than 1 and 2, including 0 and 4, use the third group.
		if( count == 1 ) {
			labelArray = requireLabels1_;
			requireLabelsObj_.SetActive(true);
		} else if( count == 2) {
			labelArray = requireLabels2_;
			requireLabels2Obj_.SetActive(true);
		} else {
			labelArray = requireLabels3_;
			requireLabels3Obj_.SetActive(true);
		}
		
		// curIndex advances once per shown requirement, so labels fill from index 0 in the order
		// level, VIP, story, currency.
		int curIndex = 0;
		string rawString = null;
		
		if( requireConfig_.limitLevel_ != 0) {
			rawString = LanguageManager.GetInstance().GetText("dialog_require_level");		
			labelArray[curIndex].text = string.Format( rawString, requireConfig_.limitLevel_ );
			
			// Red marks an unmet requirement; e.g. a required level of 10 against a level-8 player
			// turns red.
			if( requireConfig_.limitLevel_ > PlayerInfo.GetInstance().GetLevel()) {
				labelArray[curIndex].color = Color.red;
			}
			curIndex++;
		}
		
		if( requireConfig_.vipLevel_ != 0) {
			rawString = LanguageManager.GetInstance().GetText("dialog_require_vipLevel");		
			labelArray[curIndex].text = string.Format( rawString, requireConfig_.vipLevel_ );
			
			if( requireConfig_.vipLevel_ > PlayerInfo.GetInstance().GetVipLevel()) {
				labelArray[curIndex].color = Color.red;
			}
			curIndex++;
		}
		
		if( requireConfig_.storyId_ != 0) {
			rawString = LanguageManager.GetInstance().GetText("dialog_require_story");		
			
			int chapterId = TranscriptManager.GetInstance().CalChapterId(requireConfig_.storyId_);
			string chapter = LanguageManager.GetInstance().GetText( GlobalConfig.GetChapterName( chapterId ) );
			string story = LanguageManager.GetInstance().GetText( GlobalConfig.GetStoryName( requireConfig_.storyId_ ) );
			
			labelArray[curIndex].text = string.Format( rawString, chapter, story );
			
			// The story check uses >=, so the player's story id must exceed the required one to
			// count as met; required 12 with the player at 12 is still red.
			if( requireConfig_.storyId_ >= PlayerInfo.GetInstance().GetStoryId()) {
				labelArray[curIndex].color = Color.red;
			}
			curIndex++;
		}
		
		if((int)requireConfig_.moneyType_ > 0 ) {
			rawString = LanguageManager.GetInstance().GetText("dialog_require_currency");		
			
			string moneyName = MoneyTypeHelper.GetMoneyTypeName( requireConfig_.moneyType_ );
			labelArray[curIndex].text = string.Format( rawString, moneyName, requireConfig_.moneyCount_.ToString() ) ;
			curIndex++;
		}
		
		// Hook for subclasses, given the number of labels filled and the group in use; the base
		// version does nothing.
		RefreshDetail( curIndex, labelArray );
	}
	
	public override void NextFrame() {
		StartCoroutine( PlayAnimation() );
	}
	
	public virtual System.Collections.IEnumerator PlayAnimation() {
		yield return 1;
		
		HOTween.To( panel, 0.3f, new TweenParms().Prop( "alpha", 1) ).Play();	
		
	}
	
	protected virtual void RefreshDetail( int curIndex, UILabel[] labelArray ) {
	}
	
	public virtual void OnClick() {
		HOTween.To( panel, 0.3f, new TweenParms().Prop( "alpha", 0 ).OnComplete( End ) ).Play();			
	}
	
	/// <summary>
	/// Must test the same four conditions as Init, since its result selects the label group that
	/// Init then indexes with curIndex.
	/// </summary>
	protected virtual int GetRequireCount( RequireConfig config ) {
		int count = 0;
		
		if( config.limitLevel_ != 0) {
			count++;
		}
		
		if( config.vipLevel_ != 0) {
			count++;
		}
		
		if( config.storyId_ != 0) {
			count++;
		}
		
		if((int)config.moneyType_ > 0 ) {
			count++;
		}
		
		return count;
	}
}
