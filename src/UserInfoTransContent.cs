/*
 * Fills a character or player info panel from a PlayerAbilityInfo. CreateFromJson stores the info
 * and a sailor flag, then RefreshUI writes the localized attribute labels, the name, icon, level,
 * skill images and stat values into the assigned transforms. Name and icon go through
 * NameIconHelper with the sailor flag, so the same panel serves both kinds. The hp, armor, motion
 * and attack fields are written directly. The dodge, hit, crit and tenacity fields are skipped
 * when left unassigned.
 */
using UnityEngine;

[System.Serializable]
public class UserInfoTransContent {
	
	/// <summary>
	/// Turns a localized name into a label caption; for example, "HP" becomes "HP:".
	/// </summary>
	protected	const string LABEL_FORMAT = "{0}:";
	private const string ATLAS_SAILOR_ICON = "Atlas/SailorIconAtlas";
	private const string ATLAS_PLAYER_ICON = "Atlas/PlayerIconAtlas";
	
	
	public Transform 	iconTrans;
	public Transform 	levelTrans;
	public Transform 	nameTrans;
	public Transform[] skillsTrans;
	

	public Transform 	hpLabelTrans;
	public Transform 	hpTrans;

	public Transform 	armorLabelTrans;
	public Transform 	armorTrans;

	public Transform 	motionLabelTrans;
	public Transform 	motionTrans;
	
	public Transform 	attackLabelTrans;
	public Transform 	attackTrans;

	public Transform 	dodgeLabelTrans;
	public Transform 	dodgeTxt_;

	public Transform 	hitLabelTrans;
	public Transform 	hitTxt_;

	
	public Transform 	critLabelTrans;
	public Transform 	critTxt_;

	public Transform 	tenacityLabelTrans;
	public Transform 	tenacityTxt_;

	
	public int 			iconTest;

	private bool isSailor_;

	private PlayerAbilityInfo 	userAbilityInfo_;


	public virtual void CreateFromPlayerInfo()
	{
		
	}

	/// <summary>
	/// The one-argument overload treats the info as a player, not a sailor.
	/// </summary>
	public virtual void CreateFromJson(PlayerAbilityInfo userAbilityInfo)
	{
		
		CreateFromJson(userAbilityInfo,false);
	}

	
	public virtual void CreateFromJson(PlayerAbilityInfo userAbilityInfo,bool isSailor)
	{
		
		userAbilityInfo_ = userAbilityInfo;
		isSailor_ = isSailor;
		
		RefreshUI();
	}
	
	private void RefreshUI()
	{

		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_hp")),hpLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_armor")),armorLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_motion")),motionLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_attack")),attackLabelTrans);

		
		NameIconHelper ncHelper = new NameIconHelper();
		
		ncHelper.SetName(userAbilityInfo_.GetName(),userAbilityInfo_.GetStar(),nameTrans,isSailor_);
		ncHelper.SetIcon(userAbilityInfo_.GetIcon(),iconTrans,isSailor_);
		
		NGUIUtility.SetLabelText(userAbilityInfo_.GetLevel().ToString(),levelTrans);
		
		// Skills fill the slots in order. Extra skills past the last slot are ignored, and slots
		// beyond the skill count keep their previous sprites.
		if(skillsTrans!=null && skillsTrans.Length!=0)
		{
			var skillIndex = 0;
			
			
			
			
			foreach(SkillPair sp in userAbilityInfo_.GetSkills())
			{
				if(skillIndex >= skillsTrans.Length)
					break;
				NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(sp.id_),skillsTrans[skillIndex],true);
				++skillIndex;
			}
			
		}
		
		NGUIUtility.SetLabelText(userAbilityInfo_.GetHp().ToString(),hpTrans);
		NGUIUtility.SetLabelText(userAbilityInfo_.GetArmor().ToString(),armorTrans);
		NGUIUtility.SetLabelText(userAbilityInfo_.GetMotion().ToString(),motionTrans);
		NGUIUtility.SetLabelText(userAbilityInfo_.GetAttack().ToString(),attackTrans);
		
		
		// These four captions and values go through TestAndAssign, so a panel without those fields
		// still works.
		var labelString = string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_dodge"));
		TestAndAssign(dodgeLabelTrans,labelString);
		
	
		labelString = string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_tenacity"));
		TestAndAssign(tenacityLabelTrans,labelString);
		
		labelString = string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_crit"));
		TestAndAssign(critLabelTrans,labelString);
		
		labelString = string.Format(LABEL_FORMAT,LanguageManager.GetInstance().GetText("user_attr_hit"));
		TestAndAssign(hitLabelTrans,labelString);

		
		TestAndAssign(dodgeTxt_,userAbilityInfo_.GetDodge().ToString());
		TestAndAssign(hitTxt_,userAbilityInfo_.GetHit().ToString());
		TestAndAssign(critTxt_,userAbilityInfo_.GetCritical().ToString());
		TestAndAssign(tenacityTxt_,userAbilityInfo_.GetTenacity().ToString());
		
	}

	private Texture2D  BuildNewTexture(UIAtlas playerAtlas,UIAtlas.Sprite sprite,UIAtlas atlas)
	{
		Rect spRect = sprite.outer;
		
		Rect spRectEx = sprite.outer;


		Texture2D newTexture = new Texture2D((int)spRectEx.width,(int)spRectEx.height);
		
		
		Texture2D playerTexture = (Texture2D)playerAtlas.spriteMaterial.mainTexture;
		
	
		Debug.Log("rect is "+ spRectEx);
		
		Color[] colors = playerTexture.GetPixels((int)spRectEx.x,(int)(1024-spRectEx.y-spRectEx.height),(int)spRectEx.width,(int)spRectEx.height);
		
		newTexture.SetPixels(colors);
		newTexture.Apply();

		Material newMat = new Material(atlas.spriteMaterial);
		
		newMat.mainTexture = newTexture;
		
		atlas.spriteMaterial = newMat;
		
		UIAtlas.Sprite outSprite = atlas.GetSprite("image");
		
		outSprite.outer = new Rect(0,0,spRect.width,spRect.height);
		
		return newTexture;
	}
	
	
	/// <summary>
	/// A null transform skips the write, which makes the field optional.
	/// </summary>
	private void TestAndAssign(Transform trans,string value)
	{
		if(trans == null)
			return;
		
		NGUIUtility.SetLabelText(value.ToString(),trans);
	}

}
