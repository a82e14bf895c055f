/*
 * Fills a sailor detail view from one SailorInfo. Init stores the sailor and calls InitGUI, which
 * writes each element only if its Transform is assigned, so prefabs showing different subsets of
 * fields can share this component. Some elements are tied together: an assigned
 * dreamWorkLabelTrans or currentWorkLabelTrans also causes its value Transform to be written. The
 * star display is a separate prefab rebuilt under startPoint, and tapping the skill opens it only
 * when the sailor has one.
 */
using UnityEngine;
using System;

[Serializable]
public class SailorDetailController : MonoBehaviour
{
	public Transform iconTrans;
	public Transform nameTrans;
	public Transform militaryLabelTrans;
	public Transform militaryTrans;
	public Transform trainLabelTrans;
	public Transform trainTrans;
	public Transform trainContainMaxTrans;
	public Transform dreamWorkLabelTrans;
	public Transform dreamWorkTrans;
	public Transform currentWorkLabelTrans;
	public Transform currentWorkTrans;
	public Transform skillLabelTrans;
	public Transform skillTrans;
	public Transform levelTrans;
	public GameObject startPoint;

	/// <summary>
	/// LABEL_FORMAT turns a label text X into "X: ". NUM_FORMAT writes train progress as count/max,
	/// for example "3/10".
	/// </summary>
	private const string LABEL_FORMAT = "{0}: ";
	private const string NUM_FORMAT = "{0}/{1}";

	private SailorInfo sailor_;

	private GameObject starObject_;

	public virtual void Init(SailorInfo sailor)
	{
		sailor_ = sailor;
		InitGUI();
	}

	private void InitGUI()
	{
        if (iconTrans != null)
            NGUIUtility.SetSprite(sailor_.GetIconImage(), iconTrans);
        if (nameTrans != null)
		{
			NGUIUtility.SetLabelText(sailor_.GetLocalName(), nameTrans);
			// The name colour is looked up by star, so the star value must be a valid index into
			// sailorQualityColors.
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().sailorQualityColors[sailor_.GetStar()], nameTrans);
        }
        if (militaryLabelTrans != null)
            NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("sailor_attribute_ability")), militaryLabelTrans);
        if (militaryTrans != null)
			NGUIUtility.SetLabelText(sailor_.GetMilitary().ToString(), militaryTrans);
		if (trainLabelTrans != null)
			NGUIUtility.SetLabelText(string.Format(LABEL_FORMAT, LanguageManager.GetInstance().GetText("dialog_label_train")), trainLabelTrans);
		if (trainTrans != null)
			NGUIUtility.SetLabelText(sailor_.GetTrainCount().ToString(), trainTrans);
		if (trainContainMaxTrans != null)
			NGUIUtility.SetLabelText(string.Format(NUM_FORMAT, sailor_.GetTrainCount(), sailor_.GetTrainMaxCount()), trainContainMaxTrans);
		if (dreamWorkLabelTrans != null)
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_attribute_dream_work"), dreamWorkLabelTrans);
			NGUIUtility.SetLabelText(sailor_.GetDreamWorkText(), dreamWorkTrans);
			NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().GetDreamWorkColor(sailor_.GetDreamWork()), dreamWorkTrans);
			// A dream work value of 99 gets an outline effect; every other value gets a shadow.
			if (sailor_.GetDreamWork() == 99)
				NGUIUtility.SetLabelEffect(UILabel.Effect.Outline, dreamWorkTrans);
			else
				NGUIUtility.SetLabelEffect(UILabel.Effect.Shadow, dreamWorkTrans);
		}
		if (currentWorkLabelTrans != null)
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_attribute_current_work"), currentWorkLabelTrans);
			NGUIUtility.SetLabelText(sailor_.GetCurrentWorkText(), currentWorkTrans);
			// The colour is chosen in this order: not working, working at the dream job, working
			// in a business cabin, then any other cabin. For example, a working sailor who is not
			// at the dream job and whose cabin is not a business cabin gets militaryWorkColor.
			if (!sailor_.IsWorking())
				NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().noWorkColor, currentWorkTrans);
			else if (sailor_.IsAtDreamWork())
				NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().dreamWorkColor, currentWorkTrans);
			else if (CabinConfigManager.GetInstance().IsBusinessCabin(sailor_.GetWorkCabin().GetCabinNameId()))
				NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().businessWorkColor, currentWorkTrans);
			else
				NGUIUtility.SetLabelColor(ColorsFactory.GetInstance().militaryWorkColor, currentWorkTrans);
			NGUIUtility.SetLabelEffect(UILabel.Effect.Shadow, currentWorkTrans);
		}
		if (skillLabelTrans != null)
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_label_skill"), skillLabelTrans);
		if (skillTrans != null)
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(sailor_.GetSkillId()), skillTrans);
		if (levelTrans != null)
		    NGUIUtility.SetLabelText(sailor_.GetLevel().ToString(), levelTrans);
		if (startPoint != null)
			AddStar(sailor_.GetStar());
	}

	public virtual void OnShowSkill(GameObject sender)
	{
		if (!sailor_.HasSkill())
			return;
		SkillUtility.ShowSkill(sailor_.GetSkillId());
	}

	private void AddStar(int star)
	{
		// Any earlier star object is detached and destroyed before a new one is made, so repeated
		// Init calls leave a single star display. Detaching takes it out of startPoint's children
		// at once, because Destroy only takes effect at the end of the frame.
		if (starObject_ != null)
		{
			starObject_.transform.parent = null;
			UnityEngine.Object.Destroy(starObject_);
		}

		starObject_ = (GameObject)GameObject.Instantiate(Resources.Load(GlobalConfig.GetSailorStarPrefab(star)));
		NGUIUtility.SetParent(starObject_, startPoint);
	}
}
