	/// <summary>
	/// Shows the icon named for the skill id and the level as text. A level of 0 also deactivates
	/// the level label's game object.
	/// </summary>
	public class SkillItemController : UnityEngine.MonoBehaviour
	{
		public UnityEngine.Transform iconTrans;
		public UILabel levelLabel;

		public virtual void Refresh(SkillPair skillPair)
		{
			NGUIUtility.SetSprite(GlobalConfig.GetSkillImageName(skillPair.id_), iconTrans, false);
			
			if(skillPair.level_ == 0){
				levelLabel.gameObject.SetActive(false);
			}
			
			levelLabel.text = skillPair.level_.ToString();
		}

		public virtual void Main() 
		{
		}
	}
