/*
 * Shows one prison sailor's details with recruit and free buttons. Create instantiates the prefab,
 * and Init only stores the sailor and the two callbacks. Labels and sailor visuals are filled
 * later in PostStart, which reads sailor_, so Init must have run by then. Each action button
 * invokes its callback with no arguments and then closes the panel with EndWithMask; the close
 * button just closes it.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class PrisonSailorDetailController : UIRootComponent
{
	public Transform recruitButtonTrans;
	public Transform freeButtonTrans;
	public Transform recruitLabelTrans;
	public Transform freeLabelTrans;

	private SailorInfo sailor_;
	private ICallable recruitFunc_;
	private ICallable freeFunc_;

	static string GUI_PATH = "GUI/Sailor/PrisonSailorDetailPanel";

	public static PrisonSailorDetailController Create(SailorInfo sailor, ICallable OnRecruitSailor, ICallable OnFreeSailor)
	{
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
		PrisonSailorDetailController item_controller;
		item_controller = (PrisonSailorDetailController)go.GetComponent(typeof(PrisonSailorDetailController));

		item_controller.Init(sailor, OnRecruitSailor, OnFreeSailor);
		return item_controller;
	}

	public virtual void Init(SailorInfo sailor, ICallable OnRecruitSailor, ICallable OnFreeSailor)
	{
		sailor_ = sailor;
		recruitFunc_ = OnRecruitSailor;
		freeFunc_ = OnFreeSailor;
	}

	public override void PostStart()
	{
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_recruit_verb"), recruitButtonTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("sailor_free_verb"), freeButtonTrans);
		// The recruit text shows the sailor's coin cost and the free text shows GetBackRepute;
		// each value fills the {0} slot of its localized template.
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_prison_recruit_desc"), sailor_.GetCostCoin()), recruitLabelTrans);
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_prison_free_desc"), sailor_.GetBackRepute()), freeLabelTrans);
		
		SailorUtility.Assemble(transform, sailor_);
	}

	public virtual void OnRecruit()
	{
		// The callback runs first, and the panel closes whether or not the recruit request is
		// actually sent.
		recruitFunc_.Call(new object[0]);

		EndWithMask();
	}

	public virtual void OnFree()
	{
		freeFunc_.Call(new object[0]);

		EndWithMask();
	}

	public virtual void OnClose()
	{
		EndWithMask();
	}
}
