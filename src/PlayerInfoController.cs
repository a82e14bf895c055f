/*
 * Keeps a player status bar in sync with the player data singleton by polling it every frame.
 * Start fills the name and portrait once and schedules a delayed scene post-load step. Update
 * compares each value with a cached copy and rewrites a label or slider only when that value
 * changed. The shield countdown is the exception and is redrawn every frame. Nobility, physical
 * power and level/experience have their own methods, which Update calls at its end.
 */
using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class PlayerInfoController : MonoBehaviour {
	/// <summary>
	/// Cached values start at -1 so the first Update writes every label, provided the real value is
	/// not -1 itself. After that, a label is rewritten only when its value differs from its cache.
	/// </summary>
	private int lastCoin_ = -1;
	private int lastMaxCoin_ = -1;
	private int lastRepute_ = -1;
	private int lastMoney_ = -1;
	private int lastVIP_ = -1;
	/// <summary>
	/// Unlike the other caches this has no -1 start value. Start sets it, so Update only redraws
	/// the portrait after the icon id changes.
	/// </summary>
	private int lastIcon_;
	private UIAtlas iconAtlas_;
	
	/// <summary>
	/// Both builder values are cached together because the worker label is built from both, and a
	/// change to either must refresh it.
	/// </summary>
	private int lastBuildingCount_ = -1;
	private int lastBuildingMaxCount_ = -1;
	
	private int lastPhysicalPower_ = -1;
	
	private int lastLevel_ = -1;
	private int lastExp_ = -1;
	
	private int lastNobility_ = -1;
	private UIAtlas iconsAtlas_;

	public Transform powerText;
	public UISlider powerProgress;
	public Transform coinText;
	public Transform maxCoinText;
	public Transform reputeText;
	public Transform moneyText;
	public Transform workerText;

	public Transform levelText;
	public UISlider expProgress;
	public Transform expText;
	public Transform playerNameText;
	public Transform playerImage;
	public Transform vipText;
	public Transform nobilityTrans;
	public Transform shieldTimeTrans;

	/// <summary>
	/// BLANK_TIME is shown when no shield is active; the format prints hours and minutes as two
	/// digits each.
	/// </summary>
	[System.NonSerialized]
	private const string BLANK_TIME = "00:00";
	[System.NonSerialized]
	private const string SHIELD_TIME_FORMAT = "{0:D2}:{1:D2}";
	
	public virtual void Start () 
	{
		// The name display also takes the nobility level; ShowNobility repeats this call whenever
		// that level changes.
		NameIconHelper.GetInstance().SetName(PlayerInfo.GetInstance().GetUserName(),PlayerInfo.GetInstance().GetNobilityLevel(), playerNameText, false);

		NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(PlayerInfo.GetInstance().GetIcon()), playerImage);
		lastIcon_ = PlayerInfo.GetInstance().GetIcon();

		// Post-load work is deferred to a coroutine that waits one second before running.
		StartCoroutine(FinalLoadInit());
	}
	
	public virtual void Update () 
	{
		if(PlayerInfo.GetInstance().GetCoin() != lastCoin_)
		{
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCoin().ToString(), coinText);
			lastCoin_ = PlayerInfo.GetInstance().GetCoin();
		}
		
		if(PlayerInfo.GetInstance().GetCoinCapacity() != lastMaxCoin_)
		{
			NGUIUtility.SetLabelText("Max:" + PlayerInfo.GetInstance().GetCoinCapacity(), maxCoinText);
			lastMaxCoin_ = PlayerInfo.GetInstance().GetCoinCapacity();
		}
		
		if(PlayerInfo.GetInstance().GetRepute() != lastRepute_)
		{
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetRepute().ToString(),reputeText);
			lastRepute_ = PlayerInfo.GetInstance().GetRepute();
		}
		
		if( PlayerInfo.GetInstance().GetMoney() != lastMoney_)
		{
			NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetMoney().ToString(), moneyText);
			lastMoney_ = PlayerInfo.GetInstance().GetMoney();			
		}
		
		if( PlayerInfo.GetInstance().GetVipLevel() != lastVIP_ )
		{
			NGUIUtility.SetLabelText( PlayerInfo.GetInstance().GetVipLevel().ToString(), vipText);
			lastVIP_ = PlayerInfo.GetInstance().GetVipLevel();
		}
		
		if(PlayerInfo.GetInstance().GetIcon() != lastIcon_)
		{
			NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(PlayerInfo.GetInstance().GetIcon()), playerImage);
			lastIcon_ = PlayerInfo.GetInstance().GetIcon();
		}
		
		// The shield countdown has no cache and is recomputed every frame from the current game
		// time.
		int shieldLeftTime = 0;
		TimeSpan shieldTime;
		
		if(GameManager.GetInstance().GetCurrentTime() < PlayerInfo.GetInstance().GetShiledTime())
		{
			// Remaining seconds are truncated to int and split by TimeSpan. Only the Hours and
			// Minutes components are printed, so 5430 s shows as 01:30, and whole days are dropped
			// (90000 s shows as 01:00).
			shieldLeftTime = (int)(PlayerInfo.GetInstance().GetShiledTime() - GameManager.GetInstance().GetCurrentTime());
			shieldTime = TimeSpan.FromSeconds(shieldLeftTime);
			NGUIUtility.SetLabelText(string.Format(SHIELD_TIME_FORMAT, shieldTime.Hours, shieldTime.Minutes), shieldTimeTrans);
		}
		else
		{
			// Once the current time reaches the shield end time, the label falls back to 00:00.
			NGUIUtility.SetLabelText(BLANK_TIME, shieldTimeTrans);
		}
		
		if( lastBuildingCount_ != PlayerInfo.GetInstance().GetBuildingCount() || 
		   lastBuildingMaxCount_ != PlayerInfo.GetInstance().GetBuilderNum()){
			lastBuildingCount_ = PlayerInfo.GetInstance().GetBuildingCount();
			lastBuildingMaxCount_ = PlayerInfo.GetInstance().GetBuilderNum();
			// Shows builder count minus building count over builder count, e.g. 3 builders and 1
			// building give 2/3.
			NGUIUtility.SetLabelText((PlayerInfo.GetInstance().GetBuilderNum() - PlayerInfo.GetInstance().GetBuildingCount()) + "/" + PlayerInfo.GetInstance().GetBuilderNum(), workerText);
		}

		ShowNobility ();
		ShowPhysicalPower();
		ShowLevelExp();
	}
	
	/// <summary>
	/// Looks up the nobility entry for the new level to set its localized name and level color. It
	/// then redraws the player name, which also depends on nobility.
	/// </summary>
	public virtual void ShowNobility ()
	{
		if( lastNobility_ != PlayerInfo.GetInstance().GetNobilityLevel())
		{
			lastNobility_ = PlayerInfo.GetInstance().GetNobilityLevel();
			NobilityInfo nobilityInfo = NobilityManager.GetInstance().Get(PlayerInfo.GetInstance().GetNobilityLevel());
			NGUIUtility.SetLabelText(nobilityInfo.GetLocalName(), nobilityTrans);
			NGUIUtility.SetWidgetColor(ColorsFactory.GetInstance().GetNobilityColor(nobilityInfo.GetLevel()), nobilityTrans);
			NameIconHelper.GetInstance().SetName(PlayerInfo.GetInstance().GetUserName(),PlayerInfo.GetInstance().GetNobilityLevel(), playerNameText, false);
		}
	}
	
	public virtual void ShowPhysicalPower()
	{
		// Only the current power is cached, so a change to the maximum alone does not refresh the
		// label or slider.
		if ( lastPhysicalPower_ == PlayerInfo.GetInstance().GetPhysicalPower () ) 
			return;

		lastPhysicalPower_ = PlayerInfo.GetInstance().GetPhysicalPower ();
		NGUIUtility.SetLabelText (PlayerInfo.GetInstance ().GetPhysicalPower () + "/" +
						   PlayerInfo.GetInstance ().GetMaxPhysicalPower (),
						   powerText);
		// Fill is power over maximum, e.g. 30 of 120 gives 0.25; zero or negative power sets the
		// slider to 0 without dividing.
		powerProgress.sliderValue = PlayerInfo.GetInstance().GetPhysicalPower() > 0 ? ((float)PlayerInfo.GetInstance().GetPhysicalPower() / (float)PlayerInfo.GetInstance().GetMaxPhysicalPower()) : 0;
	}
	
	public virtual void ShowLevelExp()
	{
		// Level and experience are checked independently, so a level change without an experience
		// change refreshes only the level label.
		if (lastLevel_ != PlayerInfo.GetInstance ().GetLevel ()) 
		{
			lastLevel_ = PlayerInfo.GetInstance().GetLevel();
			NGUIUtility.SetLabelText (PlayerInfo.GetInstance ().GetLevel ().ToString (), levelText);
		}
		
		if ( lastExp_ != PlayerInfo.GetInstance().GetExp())
		{
			lastExp_ = PlayerInfo.GetInstance ().GetExp ();
			// A next-level threshold of zero or less is treated as the top: the label reads "/Max"
			// and the slider is set to 0.
			if ( PlayerInfo.GetInstance().GetNextExp() <= 0 )
				NGUIUtility.SetLabelText (PlayerInfo.GetInstance ().GetExp () + "/Max", expText);
			else
				NGUIUtility.SetLabelText (PlayerInfo.GetInstance ().GetExp () + "/" +
									PlayerInfo.GetInstance ().GetNextExp () ,
									expText);
			// Progress is measured within the current level as (exp - prevExp) / (nextExp -
			// prevExp); e.g. prev 100, next 300 and exp 150 give 0.25.
			expProgress.sliderValue = PlayerInfo.GetInstance().GetNextExp() > 0 ? ((float)(PlayerInfo.GetInstance().GetExp() - PlayerInfo.GetInstance().GetPrevExp()) / (float)(PlayerInfo.GetInstance().GetNextExp() -PlayerInfo.GetInstance().GetPrevExp() )) : 0;
		}
	}
	
	public virtual IEnumerator FinalLoadInit()
	{
		// Waits one second after Start before the ship scene post-load step and the unused asset
		// unload.
		yield return new WaitForSeconds(1);
		GameManager.GetInstance().ShipScenePostLoad();
		UIManager.GetInstance().UnloadUnusedAssets();
	}
}
