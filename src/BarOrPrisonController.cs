/*
 * Offers a choice between the bar and the prison as a masked menu. Create instantiates the panel
 * prefab and Init fills the title and button labels. Choosing either option opens that screen with
 * SetIsHideMaskLayer(false) and then closes this menu with EndWithMask. Closing the menu directly
 * also clears the living-cabin recruit flag.
 */
using System;
using UnityEngine;
using Boo;
using Boo.Lang;
using Boo.Lang.Runtime;
[System.Serializable]
	public class BarOrPrisonController : UIMaskComponent
	{
		public Transform titleTrans;
		
		public Transform barTrans;
		
		public Transform prisonTrans;
		
		public Transform closeTrans;
		
		[System.NonSerialized]
		private const string GUI_PATH = "GUI/Sailor/BarOrPrisonPanel";
		
		public static BarOrPrisonController Create()
		{
			GameObject go = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load(GUI_PATH)));
			BarOrPrisonController controller = (BarOrPrisonController)((BarOrPrisonController)go.GetComponent(typeof(BarOrPrisonController)));
			controller.Init();
			return controller;
		}
		
		public override void Start()
		{
			base.Start();
		}
		
		public virtual void Init()
		{
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_sailor_recruit_title"), titleTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_bar"), barTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_prison"), prisonTrans);
			NGUIUtility.SetLabelText(LanguageManager.GetInstance().GetText("dialog_button_close"), closeTrans);
		}
		
		public virtual void OnClose()
		{
			// This is the same flag BarController.OnClose clears and RequestRecruit reads.
			SessionManager.GetInstance().SetLivingCabinRecruit(false);
			EndWithMask();
		}
		
		public virtual void OnBar()
		{
			// The next screen is created before this menu ends, and the same order is used in
			// OnPrison.
			BarController.Create().SetIsHideMaskLayer(false);
			EndWithMask();
		}
		
		public virtual void OnPrison()
		{
			PrisonController.Create().SetIsHideMaskLayer(false);
			EndWithMask();
		}
	}
