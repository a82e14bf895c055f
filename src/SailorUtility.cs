/*
 * Fills sailor widgets by child name. Assemble hands the sailor to the SailorDetailController on a
 * child named "SailorDetail". AssembleItem writes the name, icon and optional fields into "Value"
 * children. The Name and Icon children must exist, while Military, Business, DreamWork, Skill,
 * CurrentWork and Coin are filled only when present.
 */
using System;
using UnityEngine;

[Serializable]
public class SailorUtility
{
	public static void Assemble( Transform transform, SailorInfo sailor ) 
	{
		// FindChild returns null when no such child exists, so a SailorDetail child with a
		// SailorDetailController is required here.
		Transform detail = transform.FindChild("SailorDetail");
		SailorDetailController controller = (SailorDetailController)detail.gameObject.GetComponent(typeof(SailorDetailController));
		controller.Init ( sailor );
	}
	
	public static void AssembleItem ( Transform transform, SailorInfo sailor ) 
	{
		Transform nickNameValue = transform.FindChild("Name").FindChild("Value");
		NGUIUtility.SetLabelText(sailor.GetLocalName(), nickNameValue);
		((UILabel)nickNameValue.gameObject.GetComponent(typeof(UILabel))).color = ColorsFactory.GetInstance().sailorQualityColors[sailor.GetStar()];
		
		NGUIUtility.SetSprite(sailor.GetIconImage(), transform.FindChild("Icon").FindChild("Value"));
		
		Transform militaryTrans = transform.FindChild("Military");
		if (militaryTrans != null) {
			// Adding string.Empty turns the number into its text form.
			NGUIUtility.SetLabelText( sailor.GetMilitary() + string.Empty, militaryTrans.FindChild("Value"));			
		}
		
		Transform businessTrans = transform.FindChild("Business");
		if (businessTrans != null) {
			NGUIUtility.SetLabelText(sailor.GetBusiness() + string.Empty, businessTrans.FindChild("Value"));
		}	
		
		Transform dreamWorkTrans = transform.FindChild("DreamWork");
		if (dreamWorkTrans != null) {
			NGUIUtility.SetLabelText(sailor.GetDreamWorkText(), dreamWorkTrans.FindChild("Value"));	
		}
		
		Transform skillTrans = transform.FindChild("Skill");
		if (skillTrans != null) {
			// The skill icon's sprite name comes from GlobalConfig for the sailor's skill id.
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(sailor.GetSkillId()), skillTrans.FindChild("Value"));		
		}

		Transform workTrans = transform.FindChild("CurrentWork");
		if (workTrans != null) {
			string work = sailor.GetCurrentWorkText();
			
			NGUIUtility.SetLabelText(work, workTrans.FindChild("Value"));
		}
		
		Transform costCoinTrans = transform.FindChild("Coin");
		if (costCoinTrans != null) {
			NGUIUtility.SetLabelText(sailor.GetCostCoin().ToString(), costCoinTrans.FindChild("Value"));
		}
	}
}
