/*
 * Shows a confirmation dialog for expanding living space. Create loads the panel prefab from
 * Resources, takes its LivingExpandController and calls Init. Init stores the level config and the
 * confirm callback, then fills the title, button and cost labels. The confirm button runs the
 * stored callback with no arguments and then closes the panel through EndWithMask; the close
 * button only closes it.
 */
using UnityEngine;
using System;
using Boo.Lang;

[Serializable]
public class LivingExpandController : UIMaskComponent
{
	public Transform subTitleLabelTrans;
	public Transform contentValueTrans;
	public Transform titleTrans;
	public Transform enterTrans;
	public Transform cancelTrans;

	private CabinValueConfig levelValueConfig_;
	protected ICallable confirmFun_;

	private const string GUI_PATH = "GUI/Sailor/LivingExpandPanel";
    protected const string REQUIREMENT_FORMAT = "{0}{1}";

	public static LivingExpandController Create(CabinValueConfig levelValueConfig, int expandCount, ICallable confirmFun)
    {
		// The prefab must carry a LivingExpandController; if it does not, GetComponent returns
		// null and the Init call below throws.
		GameObject go = (GameObject)GameObject.Instantiate(Resources.Load(GUI_PATH));
        LivingExpandController UIcontroller = (LivingExpandController)go.GetComponent(typeof(LivingExpandController) as Type);
        UIcontroller.Init(levelValueConfig, expandCount, confirmFun );
        return UIcontroller;
    }

	public virtual void Init(CabinValueConfig levelValueConfig, int expandCount, ICallable confirmFun)
	{
		levelValueConfig_ = levelValueConfig;
		confirmFun_ = confirmFun;

		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_confirm_title"), titleTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_enter"), enterTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), cancelTrans);
		NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_cabin_living_expand_confirm"), subTitleLabelTrans);

		string requirement = null;
		// The requirement is the coin cost followed directly by the localized coin word, with no
		// separator (cost 500 gives "500" plus the word). That string fills the {0} slot of the
		// notify template.
		requirement = String.Format (REQUIREMENT_FORMAT, levelValueConfig_.costCoin_, LanguageManager.GetInstance().GetText("basic_coin") );
		NGUIUtility.SetLabelText(string.Format(LanguageManager.GetInstance().GetText("dialog_living_cabin_expand_requirement_notify"), requirement), contentValueTrans);
	}

	public virtual void OnConfirm()
	{
		// The callback runs before the panel closes. If Create was given a null callback, this
		// line throws and EndWithMask is not reached.
		confirmFun_.Call(new object[0]);

		EndWithMask();
	}

	public virtual void OnClose()
	{
		EndWithMask();
	}
}
