/*
 * Skill tooltip panel. Create instantiates the prefab from Resources, finds this component and
 * calls Init, which fills uiTable with rows made by SkillDetailItemController. The rows are a
 * title row with the name and level, one row per description key, and a closing description row,
 * and Reposition then lays them out. OnClose runs the optional close callback before End.
 */
using System.Text.RegularExpressions;

	
	
	public class SkillTipDetailController : UIComponent
	{
		
		#region

		private const string GUI_PATH = "GUI/Skill/SkillTipDetailPanel";
		
		#endregion
		

		public UITable uiTable;

		private Boo.Lang.ICallable closeCallback_;

		public static SkillTipDetailController Create(SkillInfo skill)
		{
			UnityEngine.GameObject go = (UnityEngine.GameObject)UnityEngine.Object.Instantiate(UnityEngine.Resources.Load(GUI_PATH));
			
			SkillTipDetailController controller = (SkillTipDetailController)go.GetComponent(typeof(SkillTipDetailController));
			controller.Init(skill);

			return controller;
		}

		public virtual void Init (SkillInfo skill)
		{
			SkillDetailItemController.Create(LanguageManager.GetInstance().GetText("dialog_label_skill_tip_label"), 
				string.Format( LanguageManager.GetInstance().GetText("dialog_label_skill_tip_name") ,LanguageManager.GetInstance().GetText(skill.GetName()), skill.GetLevel() ), 
				uiTable.gameObject);

			// Binds placeholder replacement to this skill's property map, so "{atk}" in a template
			// resolves against this SkillInfo.
			MatchEvaluator skillEvaluator = new MatchEvaluator(skill.ReplacePropValueDesc);


			JsonValue jsonDesc = skill.GetDesc();

			string strDesc;
			// Each desc key is a text id used as the row label. Its value is a text id whose
			// localized template has its placeholders filled.
			foreach(string key in jsonDesc.GetKeys())
			{
				strDesc = SkillUtility.GetPropValueDesc( LanguageManager.GetInstance().GetText(jsonDesc.Get(key).GetString() ), skillEvaluator);
				SkillDetailItemController.Create(LanguageManager.GetInstance().GetText(key), strDesc, uiTable.gameObject);
			}


			SkillDetailItemController.Create(LanguageManager.GetInstance().GetText("dialog_label_skill_tip_desc_label"), LanguageManager.GetInstance().GetText("dialog_label_skill_tip_desc")  , uiTable.gameObject);

			uiTable.Reposition();
		}

		public virtual void SetCloseCallback (Boo.Lang.ICallable closeCallback)
		{
			closeCallback_ = closeCallback;
		}

		public virtual void OnClose (UnityEngine.GameObject target)
		{

			if (closeCallback_ != null){
				closeCallback_.Call (new object[0]);
			}			
			
			End();
		}
		
	}
