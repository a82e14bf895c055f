/*
 * Builds the player info panel from a prefab in Resources and fills its localized labels and
 * player stats. The ship model is shown later, when NextFrame runs. Init hides the ship container,
 * and RefreshShip shows it again with a model built for the selected suit, placed where the
 * placeholder shipModel_ stood. Button handlers open the VIP, nobility or icon panels and end this
 * one. Skill slot clicks look up selectedSkills_, which RefreshUI stores.
 */
using UnityEngine;

[System.Serializable]
public class UserInfoController : UIRootComponent {
	
	[System.NonSerialized]
	private const string GUI_PATH		= "GUI/User/UserInfoPanel";
	
	/// <summary>
	/// Adds a colon after a label text, so a text X becomes "X:".
	/// </summary>
	[System.NonSerialized]
	protected const string	LABEL_FORMAT 		= "{0}:";

	public GameObject 	shipContainer_;
	/// <summary>
	/// Placeholder whose local position, rotation and scale the built ship copies; RefreshShip
	/// destroys it afterwards.
	/// </summary>
	public Transform 	shipModel_;
	
	public Transform	titleTrans;
	
	public Transform	nobilityButtonTrans;
	public Transform	vipButtonTrans;
	public Transform	iconButtonTrans;
	public Transform	closeButtonTrans;
	
	public Transform	iconTrans;
	public Transform	levelTrans;
	
	public Transform	nameTrans;
	
	public Transform[]	skillsTrans = new Transform[GlobalConfig.SKILL_SLOT_COUNT];
	
	public Transform	hpLabelTrans;
	public Transform	hpTrans;
	public Transform	armorLabelTrans;
	public Transform	armorTrans;
	public Transform	motionLabelTrans;
	public Transform	motionTrans;
	public Transform	attackLabelTrans;
	public Transform	attackTrans;
	public Transform	hitLabelTrans;
	public Transform	hitTrans;
	public Transform	dodgeLabelTrans;
	public Transform	dodgeTrans;
	public Transform	criLabelTrans;
	public Transform	criTrans;
	public Transform	tenacityLabelTrans;
	public Transform	tenacityTrans;	
	
	
	private SuitShipRotate shipRotate_;
	
	/// <summary>
	/// Selected skills by slot key, saved by RefreshUI and read by OnShowSkill.
	/// </summary>
	private System.Collections.Generic.Dictionary<int, int> selectedSkills_ = null;
	
	/// <summary>
	/// The inspector's defaults: the skill slots are named "skill_1" to "skill_6", the keys of the
	/// selected skills that they show, as OnShowSkill reads them.
	/// </summary>
	public virtual void Reset()
	{
		for (int i = 0; i < skillsTrans.Length; i++)
			skillsTrans[i].name = "skill_" + (i + 1);
	}
	
	/// <summary>
	/// Instantiates the prefab at GUI_PATH and runs Init on its UserInfoController, so the prefab
	/// must carry this component.
	/// </summary>
	public static UserInfoController Create()
	{
		GameObject prefab = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		UserInfoController component = (UserInfoController)prefab.GetComponent(typeof(UserInfoController));
		component.Init();
		return component;
	}

	public virtual void Init ()
	{	
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_userinfo_title"), titleTrans);

		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hp")), hpLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_armor")), armorLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_motion")), motionLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_attack")), attackLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hit")), hitLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_dodge")), dodgeLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_crit")), criLabelTrans);	
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_tenacity")), tenacityLabelTrans);	
		
		
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_vip"), vipButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_nobility"), nobilityButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_icon_select_title"), iconButtonTrans);
		
		// The ship container stays hidden until RefreshShip shows it.
		RefreshUI();
		shipContainer_.SetActive(false);
	}

	public override void NextFrame ()
	{
		RefreshShip();	
	}

	public virtual void RefreshUI ()
	{
		// player icon
		NGUIUtility.SetSprite(GlobalConfig.GetPhotoNameById(PlayerInfo.GetInstance().GetIcon()), iconTrans, false);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetLevel().ToString(), levelTrans);
		
		NameIconHelper label = new NameIconHelper();
		label.SetName(PlayerInfo.GetInstance().GetUserName(), PlayerInfo.GetInstance().GetNobilityLevel(), nameTrans, false);
		
		// skills
		selectedSkills_ = PlayerInfo.GetInstance().GetSelectedSkills();
		int i = 0;
		// Skill images fill the slots from index 0 onward, in the dictionary's enumeration order.
		foreach(int skill in selectedSkills_.Values)
		{
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(skill), skillsTrans[i++]);
		}
		
		// Battle props are recomputed first, so the labels show current values; the tenacity label
		// shows GetACri.
		PlayerInfo.GetInstance().GetCurShip().RefreshBattleProps();
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetHp().ToString(), hpTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetArmor().ToString(), armorTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetMotion().ToString(), motionTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetAttack().ToString(), attackTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetHit().ToString(), hitTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetDodge().ToString(), dodgeTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetCri().ToString(), criTrans);
		NGUIUtility.SetLabelText(PlayerInfo.GetInstance().GetCurShip().GetACri().ToString(), tenacityTrans);
	}

	public virtual void RefreshShip ()
	{
		shipContainer_.SetActive(true);
		
		// The container must carry a SuitShipRotate, which is set up with the UI camera and "Ship"
		// before the new ship is handed to it.
		shipRotate_ = shipContainer_.GetComponent<SuitShipRotate>();
		shipRotate_.Init(UIManager.GetInstance().GetUICamera(), "Ship");
		
		ShipController ret = null;
		int suitId = PlayerInfo.GetInstance().GetSelectSuit();
		ret = SuitManager.GetInstance().BuildShipController(suitId);
		
		Transform newT = ret.transform;
		newT.parent = shipContainer_.transform;
		newT.localPosition = shipModel_.localPosition;
		newT.localRotation = shipModel_.localRotation;
		newT.localScale =shipModel_.localScale;
		
		shipRotate_.SelectNewShip(newT.gameObject);
		// The new ship goes onto the "gui" layer, and the placeholder is destroyed only after its
		// pose has been copied.
		HTUtility.ChangeLayer(newT.gameObject, "gui", true);

		Destroy(shipModel_.gameObject);
	}
	
	public override void  OnResume()
	{
		base.OnResume();
		// Shows the ship again, since OnShowSkill hides it before showing a skill.
		shipContainer_.SetActive(true);
	}

	public virtual void OnClose ()
	{	
		this.End();
	}

	/// <summary>
	/// Each of the three panel buttons creates its panel, drops this panel's close animation and
	/// ends with a mask.
	/// </summary>
	public virtual void OnVIP ()
	{
		VIPController.Create();
		this.RemoveCloseAnimation();
		this.EndWithMask();
	}

	public virtual void OnNobility ()
	{
		NobilityController.Create();
		this.RemoveCloseAnimation();
		this.EndWithMask();
	}

	public virtual void  OnIconSelect ()
	{
		IconSelectPanel.Create();
		this.RemoveCloseAnimation();
		this.EndWithMask();
	}

	public virtual void OnShowSkill(GameObject target)
	{
		// Any exception from a malformed name, a missing key or no stored skills is caught and
		// ignored, so the click then does nothing.
		try
		{
		// A slot name such as "skill_3" splits on '_' to give "3", which is used as the key into
		// selectedSkills_. Ids of 0 or less show nothing.
		string[] arr = target.name.Split("_"[0]);
		int index = int.Parse(arr[1]);
		
		int skillId = selectedSkills_[index];
		if(skillId > 0)
		{
			shipContainer_.SetActive(false);
			SkillUtility.ShowSkill(skillId);
		}
		}
		catch (System.Exception)
		{
		}
	}
}
