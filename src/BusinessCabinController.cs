/*
 * Panel for a business cabin. Create loads the prefab from Resources and calls Init. Init either
 * shows a level-requirement message and removes entry, destroying the entry collider, or shows the
 * entry object. RefreshUI runs the base refresh and then fills in the per-hour earnings, the
 * single cabin bonus, the icon and the description. OnExtra maps the cabin model's name to a page
 * id and a sound, closes this panel and opens that page; a name with no mapping shows a "still
 * developing" tip.
 */
using System;
using UnityEngine;

[Serializable]
public class BusinessCabinController : WorkCabinController {
	[NonSerialized]
	private const string GUI_PATH = "GUI/Cabin/BusinessCabinPanel";
	[NonSerialized]
	private const int HOUR_MUL = 6;

	public Transform cabinAdditionLabelTrans;
	public Transform cabinAdditionTrans;
	public Transform speedTrans;
	public Transform unitTrans;
	public Transform sailorAdditionLabelTrans;
	public Transform sailorAdditionTrans;
	public Transform sailorSpeedTrans;
	public Transform unit2Trans;
	public Transform extraBtnTrans_;
	public Transform descLabelTrans_;
	public Transform iconTrans_;
	public UILabel noPermissionLabel_;
	public GameObject enterObj_;
	public BoxCollider enterCollider_;

	public static BusinessCabinController Create (CabinBehavior activeCabin)
	{
		GameObject child = (GameObject)Instantiate(Resources.Load(GUI_PATH));
		// The prefab has to carry this component; otherwise controller is null and the Init call
		// throws.
		BusinessCabinController controller = (BusinessCabinController)child.GetComponent(typeof(BusinessCabinController));
		controller.Init(activeCabin);

		return controller;
	}

	public override void Init (CabinBehavior activeCabin)
	{
		base.Init (activeCabin);

		CabinNamesConfig config = CabinConfigManager.GetInstance ().GetCabinNamesConfig (cabinInfo_.GetCabinNameId());

		// A player level below config.level_ blocks entry; the message is formatted with that
		// required level and the localized function name.
		if (PlayerInfo.GetInstance ().GetLevel () < config.level_) {
			noPermissionLabel_.text = string.Format(LanguageManager.GetInstance().GetText("dialog_cabin_no_enough_level"), config.level_, LanguageManager.GetInstance().GetText(config.functionLocalName_) );
			noPermissionLabel_.gameObject.SetActive(true);
			enterObj_.SetActive(false);

			if(enterCollider_ != null){
				// Destroying the collider removes the entry hit area, and nulling the field makes
				// the check above skip it if Init runs again.
				Destroy(enterCollider_);
				enterCollider_ = null;
			}
		} else {
			enterObj_.SetActive(true);
			noPermissionLabel_.gameObject.SetActive(false);
		}


		//Tip
		NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_label_per_hour"), unitTrans);
		NGUIUtility.SetLabelText (LanguageManager.GetInstance ().GetText ("dialog_label_per_hour"), unit2Trans);
	}

	void ShowCurrentLevel() {
		// 商船等級
		Vector2 earn = CabinManager.GetInstance().GetBusinessProps(cabinInfo_, cabinInfo_.GetLevel());
		// earn.x is the cabin's own earning and earn.y the sailor addition, and both go through
		// ToHour: earn.x of 50 shows 300.
		NGUIUtility.SetLabelText(ToHour ((int)earn.x).ToString (), speedTrans);
		NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, ToHour((int)earn.y) ), sailorSpeedTrans);

		// 商船附加值
		BattlePropInfo[] props = CabinManager.GetInstance().GetMilitaryProps(cabinInfo_, cabinInfo_.GetLevel());
		BattlePropInfo prop = props[0]; // business cabin only have 1 prop
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, prop.GetPropTypeText()), cabinAdditionLabelTrans);
		NGUIUtility.SetLabelText(prop.GetValue().ToString(), cabinAdditionTrans);
		NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, prop.GetPropTypeText()), sailorAdditionLabelTrans);
		NGUIUtility.SetLabelText(string.Format(ADD_VALUE_FORMAT, prop.GetAdditionalValue()), sailorAdditionTrans);
	}

	public override void RefreshUI() {
		base.RefreshUI ();

		ShowCurrentLevel ();
		ShowExtraInfo ();
	}

	public virtual void ShowExtraInfo() {
		CabinFactory.GetInstance ().SetCabinIcon (iconTrans_, cabinInfo_);

		string desc = LanguageManager.GetInstance ().GetText (GlobalConfig.GetCabinLocalDesc (cabinInfo_.GetCabinNameId().ToString () ));
		NGUIUtility.SetLabelText (desc, descLabelTrans_);
	}

	public virtual void OnExtra ()
	{
		// The choice depends on the name of the model object for this cabin name id, so renaming a
		// model prefab changes which branch matches.
		string extraCabin = CabinFactory.GetInstance().GetModelObject( cabinInfo_.GetCabinNameId() ).name;
		int openPage = -1;

		Debug.Log ("[BusinessCabinController] Cabin ID : " + extraCabin);
		if (extraCabin == "Bar") {
			openPage = 21000;
			AudioManager.GetInstance ().PlaySound (AudioManager.SoundType.PageBar);
		} else if (extraCabin == "Jail") {
			openPage = 20000;
			AudioManager.GetInstance ().PlaySound (AudioManager.SoundType.PagePrison);
		} else if (extraCabin == "Tailor") {
			openPage = 80000;
			AudioManager.GetInstance ().PlaySound (AudioManager.SoundType.PageTailor);
		} else if (extraCabin == "Club") {
			openPage = 23000;
			AudioManager.GetInstance ().PlaySound (AudioManager.SoundType.PageSkill);
		} else if (extraCabin == "Library") {
			openPage = 24000;
			AudioManager.GetInstance ().PlaySound (AudioManager.SoundType.PageSkill);
		} else if (extraCabin == "Fish") {
			openPage = 100000;
		} else if( extraCabin == "Smithy" ){
			openPage = 120000;
			AudioManager.GetInstance().PlaySound(AudioManager.SoundType.PageEquip);
		} else if (extraCabin == "Cheese") {
			openPage = 130000;
		}

		// openPage stays -1 when no name matched; Fish and Cheese open a page without playing a
		// sound.
		if (openPage > 0) {
			SetNoPermitAnim(true);
			EndWithMask ();
			NavigatorManager.GetInstance ().OpenPage (openPage);
		} else {
			WeakTipController.Create(LanguageManager.GetInstance().GetText("dialog_cabin_extra_developing"));
		}

	}

	/// <summary>
	/// Multiplies by HOUR_MUL: 12 becomes 72.
	/// </summary>
	private int ToHour(int val)
	{
		return val * HOUR_MUL;
	}
}
