/*
 * Helpers that open the skill tooltip at a chosen level and fill description templates from skill
 * properties through a regex and a MatchEvaluator.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;




	public class SkillUtility
	{
		public const string PERCENT_SIMBOY = "%";
		
		
		/// <summary>
		/// Matches a brace-wrapped word followed by any number of percent signs, such as "{atk}" or
		/// "{atk%}".
		/// </summary>
		public const string DESC_VARIABLE_REGEX = "\\{\\w+\\%*\\}";
		
		
		/// <summary>
		/// Exact segments removed after substitution, so a placeholder that resolved to 0 inside
		/// this markup disappears.
		/// </summary>
		public const string NONE_VARIABLE_STR1 = "([FF0000]0%↑[-])";
		public const string NONE_VARIABLE_STR2 = "([FF0000]0↑[-])";

		public static  SkillInfo GetSkillDefault(int skillId)
		{
			return SkillManager.GetInstance().GetSkillInfo(skillId, 1);
		}
		
		public static SkillTipDetailController ShowSkill(int skillId)
		{
			PlayerManager.GetInstance().CalSkillLevel(PlayerInfo.GetInstance());
			Dictionary<int, int> skillAvailable = PlayerInfo.GetInstance().GetSkillAvailable();
			// The available level is clamped to at least 1, so a level of 0 opens the tooltip at
			// level 1. skillId must be a key of skillAvailable.
			int skillLevel = UnityEngine.Mathf.Max(1, skillAvailable[skillId]);

			SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(skillId, skillLevel);

			return ShowSkill(skillInfo);
		}
		
		public static SkillTipDetailController ShowSkill(SkillInfo skill)
		{
			SkillTipDetailController controller;
			if(CheatController.IS_SKILL_LIMIT_SHOW)
			{
				SkillInfo skillInfo = SkillManager.GetInstance().GetSkillInfo(skill.GetID(), CheatController.SKILL_LIMIT_SHOW_LEVEL);
				
				controller = SkillTipDetailController.Create(skillInfo);
			}else{
				controller = SkillTipDetailController.Create(skill);
			}
			
			return controller;
		}
		
		public static string GetPropValueDesc(string val,MatchEvaluator skillEvaluator)
		{
			
			Regex re = new Regex(DESC_VARIABLE_REGEX);
			val = re.Replace(val, skillEvaluator);
			return val.Replace(NONE_VARIABLE_STR1, string.Empty).Replace(NONE_VARIABLE_STR2, string.Empty);
		}
		
		public static string GetKey(string val)
		{
			
			// Strips the first and last character, so "{atk%}" becomes "atk%". Null or empty input
			// is returned unchanged.
			return string.IsNullOrEmpty(val) ? val : val.Substring(1, val.Length-2);
		}
	}
