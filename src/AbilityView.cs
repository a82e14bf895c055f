/*
 * Fills a set of NGUI labels and an icon with one character's stats from an AbilityInfo, and can
 * scale each numeric stat by a multiplier. The class is serializable and is not a component, so
 * its Transform fields are assigned in the inspector of whatever component holds it. A caller
 * invokes RefreshContent whenever the shown character changes. Stat labels and values go through a
 * setter that tolerates null slots, so a layout can leave some of them empty.
 */
using UnityEngine;

[System.Serializable]
public class AbilityView {
	
	/// <summary>
	/// Appends a colon and a space to each localized attribute name, e.g. "HP" becomes "HP: ".
	/// </summary>
	protected const string LABEL_FORMAT = "{0}: ";
	public Transform iconTrans;
	public Transform levelTrans;
	public Transform nameTrans;
	public Transform hpLabelTrans;
	public Transform hpTrans;
	public Transform armorLabelTrans;
	public Transform armorTrans;
	public Transform motionLabelTrans;
	public Transform motionTrans;
	public Transform attackLabelTrans;
	public Transform attackTrans;
	public Transform hitLabelTrans;
	public Transform hitTrans;
	public Transform tenacityLabelTrans;
	public Transform tenacityTrans;
	public Transform dodgeLabelTrans;
	public Transform dodgeTrans;
	public Transform criticalLabelTrans;
	public Transform criticleTrans;
	
	/// <summary>
	/// Shows unscaled stats by forwarding a multiplier of 1.
	/// </summary>
	public virtual void RefreshContent(AbilityInfo abilityInfo)
	{
		RefreshContent(abilityInfo, 1);
	}
	
	/// <summary>
	/// The icon, level and name transforms are used without null checks, so they must be assigned;
	/// only the stat fields may be left empty. Each stat is multiplied by addRate and then
	/// truncated by the int cast, e.g. hp 105 with addRate 1.5 gives 157.5 and shows "157".
	/// </summary>
	public virtual void RefreshContent(AbilityInfo abilityInfo,float addRate)
	{
		iconTrans.gameObject.SetActive(true);
		
		NGUIUtility.SetLabelText(abilityInfo.GetLevel().ToString(), levelTrans);
		NameIconHelper nameIconHelper = new NameIconHelper();
		// The flag is true only for story enemies, and the icon call below receives the same test.
		nameIconHelper.SetName(abilityInfo.GetName(), abilityInfo.GetStar(), nameTrans, abilityInfo.GetInfoType() == AbilityInfoType.storyEnemy);
		nameIconHelper.SetIcon(abilityInfo.GetIcon(), iconTrans, abilityInfo.GetInfoType() == AbilityInfoType.storyEnemy);
		
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hp")), hpLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_armor")), armorLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_motion")), motionLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_attack")), attackLabelTrans);
		TestAssign(((int)(abilityInfo.GetHp()*addRate)).ToString(), hpTrans);
		TestAssign(((int)(abilityInfo.GetArmor()*addRate)).ToString(), armorTrans);
		TestAssign(((int)(abilityInfo.GetMotion()*addRate)).ToString(), motionTrans);
		TestAssign(((int)(abilityInfo.GetAttack()*addRate)).ToString(), attackTrans);
	
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_hit")), hitLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_dodge")), dodgeLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_crit")), criticalLabelTrans);
		TestAssign(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("user_attr_tenacity")), tenacityLabelTrans);
		
		TestAssign(((int)(abilityInfo.GetHit()*addRate)).ToString(), hitTrans);
		TestAssign(((int)(abilityInfo.GetTenacity()*addRate)).ToString(), tenacityTrans);
		TestAssign(((int)(abilityInfo.GetDodge()*addRate)).ToString(), dodgeTrans);
		TestAssign(((int)(abilityInfo.GetCritical()*addRate)).ToString(), criticleTrans);	
	}	
	
	/// <summary>
	/// Skips unassigned slots, so a view can omit any stat.
	/// </summary>
	private void TestAssign(string text,Transform trans)
	{
		if(trans!=null) NGUIUtility.SetLabelText(text, trans);
	}
}
